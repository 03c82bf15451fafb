using UnityEngine;

/// <summary>
/// Builds the "Menu" scene: the main menu's buttons and the hidden options panel.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        Parts.Child(null, "Main Camera").AddComponent<Camera>();
        GameObject canvas = Parts.Child(null, "Canvas");
        GameObject main = Parts.Child(canvas, "Main Menu");
        var menu = canvas.AddComponent<MainMenu>();
        menu.mainMenu = main;
        menu.career = Parts.Button(main, "Career");
        menu.freePlay = Parts.Button(main, "Free Play");
        menu.options = Parts.Button(main, "Options");
        menu.exit = Parts.Button(main, "Exit");
        menu.optionsMenu = Parts.Options(canvas, main).gameObject;
    }
}
