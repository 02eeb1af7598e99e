// Stand-in for the NGUI plug-in's NGUIMath.
using UnityEngine;

public static class NGUIMath
{
    // Bounds of the widgets under t, in t's space. As in NGUI 2, a widget's size is its localScale, centred on its
    // position; rotation and the scales of objects between t and the widget are not taken into account.
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        foreach (UIWidget w in widgets)
        {
            Vector3 pos = t.InverseTransformPoint(w.transform.position);
            Vector3 half = w.transform.localScale * 0.5f;
            min = new Vector3(System.Math.Min(min.x, pos.x - half.x), System.Math.Min(min.y, pos.y - half.y), System.Math.Min(min.z, pos.z - half.z));
            max = new Vector3(System.Math.Max(max.x, pos.x + half.x), System.Math.Max(max.y, pos.y + half.y), System.Math.Max(max.z, pos.z + half.z));
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
