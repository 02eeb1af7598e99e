// Stand-in for the NGUI plug-in's UICamera: the camera that sends OnPress, OnClick, OnHover, OnInput and OnSubmit to
// the UI object under the pointer. Here only its statics: the hovered object, and IsMouseOver, the project's own
// addition, true while the pointer is over UI (the player then ignores world taps).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    public static bool IsMouseOver;

    public static bool IsHighlighted(GameObject go)
    {
        return go != null && hoveredObject == go;
    }
}
