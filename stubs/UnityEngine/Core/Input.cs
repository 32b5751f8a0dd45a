// Stand-in for the Unity engine (UnityEngine.Input, Touch, TouchPhase, KeyCode, Apple.TV.Remote): not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
    }

    public sealed class Input
    {
        internal static Touch[] s_touches = new Touch[0];
        internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<string> s_buttons = new HashSet<string>();
        internal static readonly HashSet<string> s_nextButtons = new HashSet<string>();
        internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static int touchCount => s_touches.Length;
        /// <summary>
        /// This is fixed to false here, while Unity reports whether the device measures touch
        /// pressure.
        /// </summary>
        public static bool touchPressureSupported => false;

        public static Touch GetTouch(int index) => s_touches[index];
        public static bool GetKeyDown(KeyCode key) => s_keys.Contains(key);
        public static bool GetButtonDown(string buttonName) => s_buttons.Contains(buttonName);
        /// <summary>
        /// An axis that has no stored value gives 0 here, unlike Unity, which throws for an axis
        /// not defined in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => s_axes.TryGetValue(axisName, out float v) ? v : 0f;

        internal static void BeginFrame()
        {
            s_keys.Clear();
            s_keys.UnionWith(s_nextKeys);
            s_nextKeys.Clear();
            s_buttons.Clear();
            s_buttons.UnionWith(s_nextButtons);
            s_nextButtons.Clear();
        }

        internal static void Clear()
        {
            s_touches = new Touch[0];
            s_keys.Clear();
            s_nextKeys.Clear();
            s_buttons.Clear();
            s_nextButtons.Clear();
            s_axes.Clear();
        }
    }
}

namespace UnityEngine.Apple.TV
{
    // The tvOS remote's setting, kept as set.
    public static class Remote
    {
        public static bool allowExitToHome { get; set; }
    }
}
