// Stands in for Unity's Random: float ranges include max, int ranges exclude it.
namespace UnityEngine
{
    public static class Random
    {
        internal static System.Random source = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)source.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : source.Next(min, max);
        }
    }
}
