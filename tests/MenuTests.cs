/*
 * Drives the main menu from the Menu scene: Free Play, the Options panel with Apply and Back,
 * Career and Exit.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FreePlayLoadsTheTutorialAtStepOne()
    {
        string seen = Do("click Free Play\nscreen");
        Assert.Contains("scene Tutorial", seen);
        Assert.Contains("text Canvas/Step 1/Text: \"Step 1:", seen);
        Assert.Equal(1, Get<Tutorial>("Tutorial").step);
        NoScriptThrew();
    }

    [Fact]
    public void OptionsApplyWritesTheChosenSettingsAndBackShowsTheMenu()
    {
        Assert.Contains("Canvas/Options Menu/Quality: option", Do("click Options\nscreen"));
        // Dropdown choices are given by index, so Antialiasing 3 is expected to read back as 8 in
        // the applied settings.
        string seen = Do("choose Resolution 6\nchoose Refresh Rate 1\nchoose Quality 2\nchoose Antialiasing 3\nclick Fullscreen\nclick Anisotropic Filtering\nclick Triple Buffering\nclick Apply\nscreen");
        Assert.Contains("screen 1920x1080 at 75 Hz, fullscreen, quality 2, antialiasing 8, anisotropic filtering Enable, queued frames 0", seen);
        Assert.Contains("text Canvas/Main Menu/Free Play/Text", Do("click Back\nscreen"));
        Assert.False(Obj("Options Menu").activeSelf);
        // The applied antialiasing is still chosen in the options opened from the in-game menu.
        Assert.Contains("option 3 8x", Do("click Free Play\nkey Escape\nclick Options\nshow Antialiasing"));
        NoScriptThrew();
    }

    [Fact]
    public void ExitQuitsAndCareerDoesNothing()
    {
        // Career changes nothing: the Menu scene stays and the game does not quit.
        Do("click Career");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.False(Engine.HasQuit);
        Assert.Contains("the game quit", Do("click Exit"));
        Assert.True(Engine.HasQuit);
    }
}
