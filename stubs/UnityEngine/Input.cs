// Stands in for Unity's Input: keys and touches as state the host sets through Engine (PressKey,
// TapKey, AddTouch...); "Up" holds for one frame. The host has no mouse: no button is down, the
// pointer stays at the origin and the "Mouse X"/"Mouse Y" axes at 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        internal static void Press(KeyCode key) { held.Add(key); }

        internal static void Release(KeyCode key)
        {
            if (held.Remove(key))
                keysUp.Add(key);
        }

        // Clears the one-frame state and releases what was tapped.
        internal static void EndFrame()
        {
            keysUp.Clear();
            touches.Clear();
            foreach (KeyCode key in releaseNext)
                Release(key);
            releaseNext.Clear();
        }
    }
}
