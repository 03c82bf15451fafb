// Stand-in for the Unity engine's UI: buttons, labels, dropdowns and toggles that hold what the
// scripts and the player set; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                    call();
            }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Dropdown : Behaviour
    {
        public int value;
        public List<string> options;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene registered under that name is built after the frame; an unknown name is an
        /// error on the console, and the scene stays.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.builders.ContainsKey(sceneName))
                Engine.sceneToLoad = sceneName;
            else
                Engine.Report("Scene '" + sceneName + "' can't be loaded: no scene of that name is registered.");
        }
    }
}
