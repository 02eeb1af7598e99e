// Stand-in for the NGUI plug-in's UIWidget: the base of labels, sprites and textures. Nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public Material material;

    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    // NGUI sizes the widget to its sprite or texture here; there is no art to size to.
    public void MakePixelPerfect()
    {
    }
}
