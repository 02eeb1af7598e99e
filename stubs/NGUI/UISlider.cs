// Stand-in for the NGUI plug-in's UISlider: a 0..1 value (its foreground is not drawn).
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1f;
}
