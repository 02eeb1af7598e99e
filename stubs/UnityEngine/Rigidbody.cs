// Stands in for Unity's Rigidbody: Engine.RunFrame moves the object by its velocity each frame.
// There is no gravity and no collision response (useGravity is only stored).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public bool useGravity = true;
    }
}
