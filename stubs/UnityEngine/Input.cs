// Stands in for Unity's Input: keys, mouse and touches as state the host sets through Engine
// (PressKey, TapKey, SetMousePosition, ClickMouse, AddTouch...). "Down"/"Up" hold for one frame;
// the "Mouse X"/"Mouse Y" axes are the mouse movement since the last frame times 0.1.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        private static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        internal static readonly HashSet<int> mouseReleaseNext = new HashSet<int>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static Vector3 mousePos;
        private static Vector3 lastMousePos;
        private static float axisX, axisY;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
        public static Vector3 mousePosition { get { return mousePos; } }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse X" ? axisX : axisName == "Mouse Y" ? axisY : 0f;
        }

        internal static void Press(KeyCode key) { held.Add(key); }

        internal static void Release(KeyCode key)
        {
            if (held.Remove(key))
                keysUp.Add(key);
        }

        internal static void PressMouse(int button)
        {
            if (!mouseHeld[button])
                mouseDown[button] = true;
            mouseHeld[button] = true;
        }

        internal static void ReleaseMouse(int button)
        {
            if (mouseHeld[button])
                mouseUp[button] = true;
            mouseHeld[button] = false;
        }

        internal static void BeginFrame()
        {
            axisX = (mousePos.x - lastMousePos.x) * 0.1f;
            axisY = (mousePos.y - lastMousePos.y) * 0.1f;
            lastMousePos = mousePos;
        }

        // Clears the one-frame state and releases what was tapped or clicked.
        internal static void EndFrame()
        {
            keysUp.Clear();
            for (int b = 0; b < 3; b++)
                mouseDown[b] = mouseUp[b] = false;
            touches.Clear();
            foreach (KeyCode key in releaseNext)
                Release(key);
            foreach (int button in mouseReleaseNext)
                ReleaseMouse(button);
            releaseNext.Clear();
            mouseReleaseNext.Clear();
        }
    }
}
