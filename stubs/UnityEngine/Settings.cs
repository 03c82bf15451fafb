// Stand-in for the Unity engine: time, input, screen, cursor, quality and application settings.
// They keep what the scripts write, for the host to print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            // The frame time is fixed at 1/60 s.
            get { return 1f / 60; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        None, E, F, I, Q, R, T, Escape, LeftShift, LeftControl, F1, F2, F3, F8
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouse;
        internal static bool mouseBefore;

        public static Vector3 mousePosition
        {
            // The cursor always sits at the screen centre.
            get { return new Vector3(Screen.width / 2, Screen.height / 2, 0); }
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !keysBefore.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is tracked, so any other button always reads false.
            return button == 0 && mouse && !mouseBefore;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouse && mouseBefore;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; private set; }
        public static int refreshRate { get; private set; } = 60;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            refreshRate = preferredRefreshRate;
        }
    }

    public enum CursorLockMode
    {
        None, Locked, Confined
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public enum AnisotropicFiltering
    {
        Disable, Enable, ForceEnable
    }

    public static class QualitySettings
    {
        static int level;

        public static int antiAliasing { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
        public static int maxQueuedFrames { get; set; } = 2;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only a flag is set, and frames keep running until the host checks HasQuit.
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard error rather than Unity's log.
            Console.Error.WriteLine(message);
        }
    }
}
