// Stands in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutOption) used by the OnGUI dev
// screens. Nothing is drawn: each frame's labels, buttons, toggles, sliders, boxes and windows are
// recorded (Engine.GuiItems), and the host's clicks and values (Engine.ClickGuiButton, SetGuiToggle,
// SetGuiSlider) are returned once by the next matching control; those not taken in a frame are dropped.
using System.Collections.Generic;

namespace UnityEngine
{
    // One recorded control: Kind is Label, Button, Toggle, Slider, Box or Window; Window is the caption
    // of the window it was drawn in (null outside windows); Value is a toggle's or slider's value.
    public sealed class GuiItem
    {
        public string Kind;
        public string Text;
        public string Value;
        public string Window;
        public Rect Rect;
        public bool Enabled;

        public override string ToString()
        {
            return Kind + (Enabled ? "" : " (disabled)") + " \"" + Text + "\"" + (Value == null ? "" : " = " + Value) + (Window == null ? "" : " in \"" + Window + "\"");
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static bool enabled = true;

        internal static List<GuiItem> drawn = new List<GuiItem>();
        private static List<GuiItem> drawing = new List<GuiItem>();
        internal static readonly List<string> clicks = new List<string>();
        internal static readonly Dictionary<string, int> clickSkips = new Dictionary<string, int>();
        internal static readonly Dictionary<string, bool> toggles = new Dictionary<string, bool>();
        internal static readonly Dictionary<int, float> sliders = new Dictionary<int, float>();
        private static int sliderCount;
        private static string window;

        public static bool Button(Rect position, string text)
        {
            Record("Button", position, text, null);
            if (clicks.Contains(text) && clickSkips.TryGetValue(text, out int skip) && skip > 0)
            {
                clickSkips[text] = skip - 1;
                return false;
            }
            return enabled && clicks.Remove(text);
        }

        public static void Label(Rect position, string text)
        {
            Record("Label", position, text, null);
        }

        public static void Box(Rect position, string text)
        {
            Record("Box", position, text, null);
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            if (enabled && toggles.Remove(text, out bool set))
                value = set;
            Record("Toggle", position, text, value.ToString());
            return value;
        }

        // Sliders have no caption: they are numbered in drawing order ("#0", "#1"...). Like Unity's, a
        // slider returns its value clamped to its range, enabled or not.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            int index = sliderCount++;
            if (enabled && sliders.Remove(index, out float set))
                value = set;
            value = System.Math.Clamp(value, System.Math.Min(leftValue, rightValue), System.Math.Max(leftValue, rightValue));
            Record("Slider", position, "#" + index, value.ToString());
            return value;
        }

        // The window function is called at once; what it draws is recorded with this caption.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Record("Window", clientRect, text, null);
            string outer = window;
            window = text;
            try
            {
                func(id);
            }
            finally
            {
                window = outer;
            }
            return clientRect;
        }

        public static void DragWindow(Rect position)
        {
        }

        internal static void Record(string kind, Rect rect, string text, string value)
        {
            drawing.Add(new GuiItem { Kind = kind, Rect = rect, Text = text, Value = value, Window = window, Enabled = enabled });
        }

        internal static void BeginFrame()
        {
            drawing = new List<GuiItem>();
            sliderCount = 0;
            Event.current = new Event { type = EventType.Repaint };
        }

        internal static void EndFrame()
        {
            drawn = drawing;
            foreach (string caption in clicks)
                Debug.LogWarning("GUI: no enabled button \"" + caption + "\" was drawn; the click is dropped");
            clicks.Clear();
            clickSkips.Clear();
            toggles.Clear();
            sliders.Clear();
            Event.current = null;
        }
    }

    public static class GUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Button(new Rect(), text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Label(new Rect(), text);
        }
    }

    public sealed class Event
    {
        public EventType type;
        public Vector2 delta;

        public static Event current { get; internal set; }
    }
}
