// Stands in for Unity's Collider, BoxCollider, SphereCollider and Collision. Physics tests the
// spheres and boxes for raycasts and trigger overlaps.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
    }

    // Never sent: the stand-in's physics only reports trigger overlaps.
    public class Collision
    {
        public Transform transform { get { return null; } }
    }
}
