using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mercenary tab's list: one row per mercenary in the inventory.
/// </summary>
public class GUI_Grid_LobbyMercenary : MonoBehaviour
{
	public GameObject ItemPrefab;		// row: InvenItem, GUI_Lable_SubCharItem labels, GUI_Btn_MercenarySelect
	public int offsetY;					// gap between rows

	private List<GameObject> itemList = new List<GameObject>();

	/// <summary>
	/// Rows are reused; each gets its inventory position and UpdateItem with it.
	/// </summary>
	public void InitMercenaryList()
	{
		int count = SingletonCShap<GameInven>.Instance.GetInvenItemCount(ItemData.INVEN_TYPE.MERCENARY);
		for (int i = 0; i < count; i++)
		{
			GameObject item;
			if (i < itemList.Count)
			{
				item = itemList[i];
				item.SetActive(true);
			}
			else
			{
				item = NGUI_Util.AddRow(gameObject, ItemPrefab, i, offsetY);
				itemList.Add(item);
			}

			item.GetComponent<InvenItem>().SetInvenPos(ItemData.INVEN_TYPE.MERCENARY, i);
			item.BroadcastMessage("UpdateItem", i);
		}

		for (int i = count; i < itemList.Count; i++)
		{
			itemList[i].SetActive(false);
		}
	}
}
