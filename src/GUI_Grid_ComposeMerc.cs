using UnityEngine;

/// <summary>
/// One slot of the compose popup: shows the mercenary picked into GamePlay.ComposeMerc[SlotIndex].
/// </summary>
public class GUI_Grid_ComposeMerc : MonoBehaviour
{
	public int SlotIndex;
	public GameObject ItemPrefab;		// cell: InvenItem

	private GameObject item;

	public void SetGrid()
	{
		if (item == null)
		{
			item = NGUITools.AddChild(gameObject, ItemPrefab);
		}
		item.GetComponent<InvenItem>().SetInvenPos(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[SlotIndex].SlotIdx);
	}
}
