/*
 * Drives the player's body, camera and grabbed parts through axis, key, hover and mouse commands,
 * and checks transforms, colours and the character controller's height after each step.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void WalkMovesFiveUnitsASecondAndMouseLookTurnsClampsAndFreezes()
    {
        FreePlay();
        Transform view = Obj("Main Camera").transform;
        // Holding Vertical at 1 across 60 steps carries the player to z 5.
        Do("axis Vertical 1 60");
        Assert.Equal(5, Obj("Player").transform.position.z, 2);
        Do("axis Mouse X 1 6\naxis LookAround 1 15");
        Assert.Equal(120, view.rotation.eulerAngles.y, 1);
        // Mouse Y sets the pitch to 300.
        Do("axis Mouse Y 1 10");
        Assert.Equal(300, view.rotation.eulerAngles.x, 1);
        // LookAround changes the yaw but not the pitch, so the pitch stays at 300.
        Do("axis LookAround 1 5");
        Assert.Equal(300, view.rotation.eulerAngles.x, 1);
        // LookUp at -1 raises the pitch to 330, and the yaw has moved on from 120 to 130.
        Do("axis LookUp -1 15");
        Assert.Equal(330, view.rotation.eulerAngles.x, 1);
        Assert.Equal(130, view.rotation.eulerAngles.y, 1);
        // While left control is held, mouse movement leaves the view as it was.
        Engine.SetKey(KeyCode.LeftControl, true);
        Do("axis Mouse X 1 6");
        Assert.Equal(130, view.rotation.eulerAngles.y, 1);
        // With left shift down the height is 1, and after holding it for 1 it is back to 2.
        Engine.SetKey(KeyCode.LeftShift, true);
        Do("wait 0.1");
        Assert.Equal(1, Get<CharacterController>("Player").height);
        Do("hold LeftShift 1");
        Assert.Equal(2, Get<CharacterController>("Player").height);
        NoScriptThrew();
    }

    [Fact]
    public void ADraggedPartTintsGreenNearItsSlotAndSnapsInOnRelease()
    {
        // A short press and release leaves the fan loose, with no parent.
        Do("click Free Play\ndown Loose Fan\nwait 0.2\nup");
        Assert.Null(Obj("Loose Fan").transform.parent);
        Do("down Loose Fan\naxis Mouse ScrollWheel 0.1 10\nwait 1");
        // Moved near its slot, the fan is tinted green.
        Assert.Contains("RGBA(0, 1, 0, 1)", Do("show Loose Fan"));
        // On release the fan snaps under Drag Target at (0, 1.6, 3), and its tint returns to
        // white.
        Do("up");
        Assert.Equal("Drag Target", Obj("Loose Fan").transform.parent.gameObject.name);
        Assert.Contains("position (0.00, 1.60, 3.00)", Do("show Drag Target/Loose Fan"));
        Assert.Contains("RGBA(1, 1, 1, 1)", Do("show Loose Fan"));
        NoScriptThrew();
    }

    [Fact]
    public void PlatformTurnsWhileItsButtonIsHeldAndThePlateShowsTheProject()
    {
        // One second on the right button turns the platform about 45 degrees, and the turn stops
        // when the button is released.
        Do("click Free Play\ndown Right Button\nwait 1");
        Transform platform = Obj("Assembly Platform").transform;
        Assert.InRange(platform.rotation.eulerAngles.y, 44, 47);
        Do("up\nwait 0.5");
        Assert.InRange(platform.rotation.eulerAngles.y, 44, 47);
        // Half a second on the left button turns the platform back about 22 degrees. Moving the
        // pointer onto the plate stops the turn.
        Do("down Left Button\nwait 0.5\nhover Plate\nwait 0.5\nup");
        Assert.InRange(platform.rotation.eulerAngles.y, 21, 24);
        Assert.True(Obj("Project").activeSelf);
        // Hovering over the plate shows the project, and hovering away hides it again.
        Do("hover -");
        Assert.False(Obj("Project").activeSelf);
        NoScriptThrew();
    }
}
