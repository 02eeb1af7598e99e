// Stands in for Unity's Ray and RaycastHit: a picking ray and what it hit.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        private Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.Normalized();
        }

        public Vector3 direction
        {
            get { return dir; }
            set { dir = value.Normalized(); }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        /// <summary>
        /// distance is internal here, while Unity's RaycastHit exposes it publicly.
        /// </summary>
        internal float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
