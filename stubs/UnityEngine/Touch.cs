// Stands in for Unity's Touch: one finger on the screen, as Input.GetTouch reports it.
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
        public Vector2 position { get; internal set; }
    }
}
