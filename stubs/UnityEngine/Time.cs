// Stands in for Unity's Time: a clock advanced by Engine.RunFrame (scaled and unscaled).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        // Unscaled time the host has run frames for (frame time, not wall-clock time).
        public static float realtimeSinceStartup { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float timeScale = 1f;
        internal static int frameCount;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
            smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
            frameCount++;
        }
    }
}
