// Stands in for Unity's Bounds: an axis-aligned box given by centre and size.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public void Encapsulate(Vector3 point)
        {
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            min = new Vector3(System.MathF.Min(min.x, point.x), System.MathF.Min(min.y, point.y), System.MathF.Min(min.z, point.z));
            max = new Vector3(System.MathF.Max(max.x, point.x), System.MathF.Max(max.y, point.y), System.MathF.Max(max.z, point.z));
            center = (min + max) * 0.5f;
            size = max - min;
        }
    }
}
