using UnityEngine;

/// <summary>
/// The inventory tab panel. goItemTab is its tab strip (GUI_Panel_Item_Tab).
/// </summary>
public class GUI_Panel_Inventory : MonoBehaviour
{
	public GameObject goItemTab;
}
