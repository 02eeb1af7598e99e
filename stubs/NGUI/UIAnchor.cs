// Stand-in for the NGUI plug-in's UIAnchor: pins its object to a side of the screen, shifted by relativeOffset
// (in screen fractions). Nothing is laid out.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
    public Vector2 relativeOffset;
}
