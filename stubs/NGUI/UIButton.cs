// Stand-in for the NGUI plug-in's UIButton: isEnabled switches the button's collider, so a disabled button gets no taps.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled
    {
        get
        {
            Collider col = collider;
            return col != null && col.enabled;
        }
        set
        {
            Collider col = collider;
            if (col != null && col.enabled != value)
            {
                col.enabled = value;
                UpdateColor(value, false);
            }
        }
    }

    // NGUI tints the button for its state here; colours are not drawn.
    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
    }
}
