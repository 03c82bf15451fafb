using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game at the main menu through the host and plays typed commands, as a player
/// would; the engine is static, so tests run one at a time.
/// </summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    protected Play()
    {
        host = new Host(output);
    }

    /// <summary>
    /// Runs the commands, one a line, and returns what the host answered.
    /// </summary>
    protected string Do(string commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in commands.Split('\n'))
            host.Run(line);
        return output.ToString();
    }

    protected static GameObject Obj(string name)
    {
        return Engine.Find(name, true);
    }

    protected static T Get<T>(string name) where T : class
    {
        return Obj(name).GetComponent<T>();
    }

    protected static GameController Ctrl
    {
        get { return Get<GameController>("Main Camera"); }
    }

    /// <summary>
    /// Free Play, leaving the guided steps with Q and closing the inventory that Q opens.
    /// </summary>
    protected void FreePlay()
    {
        Do("click Free Play\nkey Q\nkey I");
    }

    protected void Select(string category, int item)
    {
        Do("key I\nclick " + category + "\nclick Item " + item);
    }

    protected void Mount(string category, int item, string slot)
    {
        Select(category, item);
        Do("click " + slot);
    }

    protected void BuyAndMountMotherboard()
    {
        Do("hover Shop Desk\nkey E\nclick Motherboard\nclick Buy 1\nkey E");
        Mount("Motherboard", 1, "MB Slot");
    }

    protected static void NoScriptThrew()
    {
        Assert.Empty(Engine.Errors);
    }
}
