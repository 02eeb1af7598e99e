// Stand-in for the NGUI plug-in's UIRoot: the top of a UI tree; manualHeight is the screen height in UI units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 800;
}
