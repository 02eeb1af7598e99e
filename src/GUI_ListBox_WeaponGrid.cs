using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weapon store list: one ShopID row per weapon on sale. The selected weapon (the first one
/// when none of the list is selected) is pushed to the detail panels.
/// </summary>
public class GUI_ListBox_WeaponGrid : MonoBehaviour
{
	public GameObject ItemPrefab;			// row: ShopID
	public List<ShopID> receiverList;		// detail panels that show the row tapped
	public int offsetY;						// gap between rows

	private List<ShopID> itemList = new List<ShopID>();

	public void InitStoreWeaponGrid()
	{
		InitStoreGrid(ShopData.SHOPTYPE.Weapon, GamePlay.Instance().SelectWeaponShopID);
	}

	protected void InitStoreGrid(ShopData.SHOPTYPE shopType, uint selectedShopID)
	{
		List<uint> shopIDList = SingletonCShap<ShopData>.Instance.GetShopTypeList(shopType);
		int count = (shopIDList != null) ? shopIDList.Count : 0;

		for (int i = 0; i < count; i++)
		{
			ShopID item;
			if (i < itemList.Count)
			{
				item = itemList[i];
				item.gameObject.SetActive(true);
			}
			else
			{
				GameObject row = NGUI_Util.AddRow(gameObject, ItemPrefab, i, offsetY);
				item = row.GetComponent<ShopID>();
				item.receiverList = receiverList;
				itemList.Add(item);
			}
			item.SetShopID(shopIDList[i]);
		}

		for (int i = count; i < itemList.Count; i++)
		{
			itemList[i].gameObject.SetActive(false);
		}

		if (count > 0)
		{
			int focus = shopIDList.IndexOf(selectedShopID);
			itemList[(focus != -1) ? focus : 0].OnClickShowDetail();
		}
	}
}
