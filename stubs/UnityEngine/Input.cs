// Stand-in for the Unity engine: Input, Time, Gizmos and Application with the members src/ calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        F,
        T,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        LeftShift,
        Joystick1Button0,
        Joystick1Button1,
        Joystick1Button3
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>"Horizontal": right arrow 1, left arrow -1.</summary>
        public static float GetAxisRaw(string axisName)
        {
            return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.StepSeconds * timeScale; } }
        public static float timeScale = 1;
    }

    public static class Gizmos
    {
        /// <summary>Editor drawing: does nothing here.</summary>
        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    public static class Application
    {
        /// <summary>Ends the host's run: the host reads Engine.quit.</summary>
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}
