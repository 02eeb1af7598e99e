using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The inventory's tab strip: weapon, armor, jewel or vehicle. Picking a tab refills the inventory
/// grid with one cell per item of that tab.
/// </summary>
public class GUI_Panel_Item_Tab : MonoBehaviour
{
	public GameObject ItemPrefab;		// cell: InvenItem
	public int offsetY;					// gap between cells

	private List<GameObject> itemList = new List<GameObject>();
	private int selectedTab;
	private ItemData.INVEN_TYPE selectedType = ItemData.INVEN_TYPE.NONE;

	/// <summary>
	/// A purchase or sale changes the tab's item count; the cells are then made again.
	/// </summary>
	void Update()
	{
		if (selectedType != ItemData.INVEN_TYPE.NONE && itemList.Count != SingletonCShap<GameInven>.Instance.GetInvenItemCount(selectedType))
			SelectTab(selectedTab, selectedType);
	}

	public void OnClickInvenTab_Weapon()
	{
		SelectTab(0, ItemData.INVEN_TYPE.WEAPON);
	}

	public void OnClickInvenTab_Armor()
	{
		SelectTab(1, ItemData.INVEN_TYPE.ARMOR);
	}

	public void OnClickInvenTab_Jewel()
	{
		SelectTab(2, ItemData.INVEN_TYPE.JEWEL);
	}

	public void OnClickInvenTab_Vehicle()
	{
		SelectTab(3, ItemData.INVEN_TYPE.VEHICLE);
	}

	/// <summary>
	/// The cells are made anew for each tab: an InvenItem picks its description popup by tab once,
	/// when it starts.
	/// </summary>
	void SelectTab(int tab, ItemData.INVEN_TYPE invenType)
	{
		GamePlay.Instance().SelectInventoryTab = tab;
		selectedTab = tab;
		selectedType = invenType;

		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		GameObject grid = root.GetComponent<Lobby_Home>().GetGrid(Lobby_Home.GRID.INVEN_WEAPON);

		foreach (GameObject item in itemList)
		{
			item.SetActive(false);
			Destroy(item);
		}
		itemList.Clear();

		int count = SingletonCShap<GameInven>.Instance.GetInvenItemCount(invenType);
		for (int i = 0; i < count; i++)
		{
			GameObject item = NGUI_Util.AddRow(grid, ItemPrefab, i, offsetY);
			item.GetComponent<InvenItem>().SetInvenPos(invenType, i);
			itemList.Add(item);
		}
	}
}
