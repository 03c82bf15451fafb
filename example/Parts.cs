/*
 * Builds UI objects by parenting: Child creates a named object under an optional parent, and every
 * other helper starts from it and adds a component. Labels, buttons, panels and dropdowns
 * therefore all end up as named children that can be found by path. Panels and the options panel
 * start inactive, and everything else starts active.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What both scene builders make: plain objects, labels, labelled buttons, text panels and the
/// options panel.
/// </summary>
public static class Parts
{
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // With a parent the child sits at the parent's origin; a root object keeps its default
            // position.
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
        }
        // The active flag is applied last, after parenting.
        go.SetActive(active);
        return go;
    }

    public static Text Label(GameObject parent, string name, string text)
    {
        var label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Button(GameObject parent, string name, string label = null)
    {
        GameObject go = Child(parent, name);
        // The label is a child named 'Text' and shows the button's name unless a label is given,
        // e.g. 'Left' labelled '<'.
        Label(go, "Text", label ?? name);
        return go.AddComponent<Button>();
    }

    public static GameObject Panel(GameObject parent, string name, string text)
    {
        // The panel is inactive while its label child is active, so the label shows once the panel
        // is turned on.
        GameObject go = Child(parent, name, false);
        Label(go, "Text", text);
        return go;
    }

    static Dropdown Dropdown(GameObject parent, string name, params string[] options)
    {
        var dropdown = Child(parent, name).AddComponent<Dropdown>();
        // Options are appended in order, so index 0 is the first string given.
        dropdown.options.AddRange(options);
        return dropdown;
    }

    /// <summary>
    /// The options panel, hidden; Back shows the given menu again.
    /// </summary>
    public static OptionsMenu Options(GameObject parent, GameObject back)
    {
        GameObject panel = Child(parent, "Options Menu", false);
        var menu = panel.AddComponent<OptionsMenu>();
        menu.optionsMenu = panel;
        menu.mainMenu = back;
        // Option indices follow these lists, e.g. Quality 2 is 'Medium' and Resolution 6 is
        // '1920x1080'.
        menu.quality = Dropdown(panel, "Quality", "Very Low", "Low", "Medium", "High", "Very High", "Ultra");
        menu.aa = Dropdown(panel, "Antialiasing", "Off", "2x", "4x", "8x");
        menu.refreshRate = Dropdown(panel, "Refresh Rate", "60 Hz", "75 Hz", "120 Hz");
        menu.screenResolution = Dropdown(panel, "Resolution", "640x480", "800x600", "1024x768", "1280x1024", "1366x768", "1280x720", "1920x1080", "2560x1440");
        // These toggles get no label child.
        menu.tripleBuffering = Child(panel, "Triple Buffering").AddComponent<Toggle>();
        menu.anisotropicFiltering = Child(panel, "Anisotropic Filtering").AddComponent<Toggle>();
        menu.fullscreen = Child(panel, "Fullscreen").AddComponent<Toggle>();
        menu.apply = Button(panel, "Apply");
        menu.back = Button(panel, "Back");
        return menu;
    }
}
