// Stands in for Unity's Mathf: the float helpers the code calls.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        /// <summary>
        /// Deg2Rad is internal in this stub, while Unity's Mathf.Deg2Rad is public.
        /// </summary>
        internal const float Deg2Rad = 0.01745329f;

        public static float Abs(float f) { return MathF.Abs(f); }
        public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (MathF.Abs(target - current) <= maxDelta)
                return target;
            return current + MathF.Sign(target - current) * maxDelta;
        }
    }
}
