/*
 * Drives a running game from text commands: Run strips comments and blank lines, Command splits
 * the words and dispatches them, and each action sets input on Engine, steps whole frames through
 * Frames, and then Report prints any change of scene or a quit. Keys and axes are released before
 * their command ends, and so is the mouse button after click, but after down it stays pressed
 * until up. Lookups by name go through Find, which prints a message and makes the command end
 * early without a report. Describe, State and PrintScreen only read objects and settings and write
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game from typed commands, one a line, as a player would: keys, axes, the mouse on
/// scene objects and UI, waiting, and reading what an object or the screen shows.
/// </summary>
public class Host
{
    /// <summary>
    /// Every result and message goes here, one line each.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// The last scene name printed; it starts null, so the first Report prints the scene unless its
    /// name is null too.
    /// </summary>
    string scene;

    public Host(TextWriter output)
    {
        this.output = output;
        // Builders are registered before Begin so the menu can be built by name, and one frame is
        // stepped before the first report.
        Engine.Register("Menu", MenuScene.Build);
        Engine.Register("Tutorial", TutorialScene.Build);
        Engine.Begin("Menu");
        Frames(1);
        Report();
    }

    public void Run(string line)
    {
        // Everything after the first '#' is a comment, and a line left empty does nothing and
        // prints nothing.
        line = line.Split('#')[0].Trim();
        if (line == "")
            return;
        // Malformed numbers and too few words surface as the exceptions caught below, e.g. 'hold'
        // alone makes string.Join's count -1. Each becomes one message, while other exceptions
        // still propagate.
        try
        {
            Command(line);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            output.WriteLine("can't read the command: " + line);
        }
    }

    void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The name is every word after the command, e.g. 'click Free Play' gives 'Free Play'; with
        // one word it is empty.
        string name = string.Join(" ", words, 1, words.Length - 1);
        switch (words[0])
        {
            case "key":
                Key(name, 1);
                break;
            case "hold":
                // The last word is the frame count and the words before it are the key, e.g. 'hold
                // W 30' holds W for 30 frames; the count is truncated toward zero.
                Key(string.Join(" ", words, 1, words.Length - 2), (int)Number(words[words.Length - 1]));
                break;
            case "axis":
                // The form is axis NAME VALUE FRAMES: 'axis Vertical 1 20' sets Vertical to 1 for
                // 20 frames, then back to 0, which only the next stepped frame sees.
                string axis = string.Join(" ", words, 1, words.Length - 3);
                Engine.SetAxis(axis, Number(words[words.Length - 2]));
                Frames((int)Number(words[words.Length - 1]));
                Engine.SetAxis(axis, 0);
                break;
            case "hover":
                // '-' clears the hovered object; an unknown name returns before any frame or
                // report.
                if (name == "-")
                    Engine.Hovered = null;
                else if (Find(name) is GameObject target)
                    Engine.Hovered = target;
                else
                    return;
                Frames(1);
                break;
            case "click":
                Click(name);
                break;
            case "down":
                if (!(Find(name) is GameObject pressed))
                    return;
                // Hovering first makes the press land on this object, and the button stays down
                // after this command until 'up'.
                Engine.Hovered = pressed;
                Engine.SetMouseButton(true);
                Frames(1);
                break;
            case "up":
                Engine.SetMouseButton(false);
                Frames(1);
                break;
            case "choose":
                Choose(string.Join(" ", words, 1, words.Length - 2), (int)Number(words[words.Length - 1]));
                break;
            case "wait":
                // Seconds at 60 frames each, rounded: 'wait 0.5' runs 30 frames, and 'wait 0' or a
                // negative time still runs one.
                Frames(Math.Max(1, (int)Math.Round(Number(name) * 60)));
                break;
            case "show":
                if (!(Find(name) is GameObject shown))
                    return;
                Frames(1);
                output.WriteLine(Describe(shown));
                break;
            case "screen":
                Frames(1);
                PrintScreen();
                break;
            default:
                // Unknown commands also skip Report.
                output.WriteLine("unknown command: " + words[0]);
                return;
        }
        Report();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Frames(int count)
    {
        // Stops early once the game has quit, so no frame runs after a quit.
        for (int i = 0; i < count && !Engine.HasQuit; i++)
            Engine.Frame();
    }

    void Report()
    {
        // Prints only on a change, storing the new name in the same expression.
        if (Engine.SceneName != scene)
            output.WriteLine("scene " + (scene = Engine.SceneName));
        // Repeated by every report once the game has quit.
        if (Engine.HasQuit)
            output.WriteLine("the game quit");
    }

    GameObject Find(string name)
    {
        // Tries Engine.Find with false first and falls back to true only when that finds nothing.
        GameObject go = Engine.Find(name, false) ?? Engine.Find(name, true);
        if (go == null)
            output.WriteLine("nothing is named " + name);
        return go;
    }

    void Key(string name, int frames)
    {
        // Key names parse case-insensitively against KeyCode, so 'space' and 'Space' both work.
        if (!Enum.TryParse(name, true, out KeyCode key))
        {
            output.WriteLine("no key is named " + name);
            return;
        }
        Engine.SetKey(key, true);
        Frames(frames);
        Engine.SetKey(key, false);
        // The extra frame lets the release be seen; with frames at 0 or less, no frame runs while
        // the key is down.
        Frames(1);
    }

    void Click(string name)
    {
        if (!(Find(name) is GameObject go))
            return;
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        // Objects without a Button or Toggle get a real mouse press and release whether shown or
        // not; only buttons and toggles are checked for being active.
        if (button == null && toggle == null)
        {
            Engine.Hovered = go;
            Engine.SetMouseButton(true);
            Frames(1);
            Engine.SetMouseButton(false);
        }
        else if (!go.activeInHierarchy)
        {
            output.WriteLine(name + " is not showing");
            return;
        }
        else if (button != null)
            Engine.Post(button.onClick.Invoke);
        else
            Engine.Post(() => toggle.isOn = !toggle.isOn);
        // For a plain object this is the frame after the release; for a button or toggle, the
        // frame after the change was posted.
        Frames(1);
    }

    void Choose(string name, int option)
    {
        if (!(Find(name) is GameObject go))
            return;
        Dropdown dropdown = go.GetComponent<Dropdown>();
        // Options are zero-based: on the four-option Antialiasing dropdown, 'choose Antialiasing
        // 3' picks the last and 4 is refused; inactive dropdowns are refused too.
        if (dropdown == null || !go.activeInHierarchy || option < 0 || option >= dropdown.options.Count)
        {
            output.WriteLine(name + " has no option " + option + " to choose");
            return;
        }
        Engine.Post(() => dropdown.value = option);
        Frames(1);
    }

    static string Path(GameObject go)
    {
        Transform parent = go.transform.parent;
        // Joins names from the root down, e.g. 'Canvas/Inventory/Item 1'.
        return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
    }

    static string Quote(string text)
    {
        // Only newlines are escaped, which keeps every text on one output line.
        return "\"" + text.Replace("\n", "\\n") + "\"";
    }

    static string Describe(GameObject go)
    {
        // Active state, world position and Euler rotation come first, then renderer, collider,
        // child text and state, each only when present.
        var parts = new List<string>
        {
            go.activeInHierarchy ? "active" : "inactive",
            "position " + go.transform.position,
            "rotation " + go.transform.rotation.eulerAngles
        };
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            Material m = renderer.sharedMaterial;
            parts.Add("renderer " + (renderer.enabled ? "on" : "off"));
            if (m != null)
                parts.Add("material " + m.name + " " + m.color + (m.mainTexture != null ? " texture " + m.mainTexture.name : ""));
        }
        Collider collider = go.GetComponent<Collider>();
        if (collider != null)
            parts.Add("collider " + (collider.enabled ? "on" : "off") + (collider is CharacterController body ? " height " + body.height : ""));
        // Searches children too, so a button shows the text of its 'Text' label child.
        Text text = go.GetComponentInChildren<Text>();
        if (text != null)
            parts.Add("text " + Quote(text.text));
        string state = State(go);
        if (state != null)
            parts.Add(state);
        return Path(go) + ": " + string.Join(", ", parts);
    }

    static string State(GameObject go)
    {
        Dropdown dropdown = go.GetComponent<Dropdown>();
        Toggle toggle = go.GetComponent<Toggle>();
        // A dropdown wins over a toggle; a value past the last option prints just the index.
        if (dropdown != null)
            return "option " + dropdown.value + (dropdown.value < dropdown.options.Count ? " " + dropdown.options[dropdown.value] : "");
        return toggle == null ? null : toggle.isOn ? "on" : "off";
    }

    void PrintScreen()
    {
        // Each object gives at most one line: its own Text if it has one, else its dropdown or
        // toggle state.
        foreach (GameObject go in Engine.SceneObjects(false))
        {
            Text text = go.GetComponent<Text>();
            if (text != null)
                output.WriteLine("text " + Path(go) + ": " + Quote(text.text));
            else if (State(go) is string state)
                output.WriteLine(Path(go) + ": " + state);
        }
        // GUI calls recorded in Engine.Drawn follow, and then cursor and display settings.
        foreach (string drawn in Engine.Drawn)
            output.WriteLine("gui " + drawn);
        output.WriteLine("cursor " + (Cursor.visible ? "visible" : "hidden") + ", lock " + Cursor.lockState);
        output.WriteLine("screen " + Screen.width + "x" + Screen.height + " at " + Screen.refreshRate + " Hz"
            + (Screen.fullScreen ? ", fullscreen" : ", windowed") + ", quality " + QualitySettings.GetQualityLevel()
            + ", antialiasing " + QualitySettings.antiAliasing + ", anisotropic filtering " + QualitySettings.anisotropicFiltering
            + ", queued frames " + QualitySettings.maxQueuedFrames);
    }
}
