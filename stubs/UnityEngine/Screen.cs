// Stands in for Unity's Screen: the host's pixel size, 1280 by 720.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
        public static bool showCursor = true;
    }
}
