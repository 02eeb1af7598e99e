// Stands in for Unity's Screen: the pixel size the host chose (Engine.SetScreenSize).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static bool showCursor = true;
    }
}
