/*
 * Selects an inventory slot in the lobby. UpdateItem stores the slot index, Update writes that
 * slot's level into Label_Level every frame, and OnClick records the slot for the current
 * inventory tab before opening the item description popup.
 */
using UnityEngine;
using System;

// GUI와 오브젝트에 할당된 버튼
public class GUI_Btn_InvenArmorSelect : MonoBehaviour {
	
	int Index;
	public GameObject Label_Level;
	GameObject UIRoot2D;

	void Start () {

		UIRoot2D = GameObject.Find("UI Root (2D)");
		if (UIRoot2D == null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}
	}



	void Update()
	{
		if (Label_Level)
		{
			Label_Level.GetComponent<UILabel>().text = "Lv." + GamePlay.Instance().GetInvenSlotWeaponLevel(Index);
		}
	}


	void OnClick()
	{

		// Tab 1 stores the armor slot and its item id; tabs 2 and 3 store the slot and the item
		// type looked up from the jewel or vehicle id. Any other tab stores nothing but still
		// opens the popup.
		if (GamePlay.Instance().SelectInventoryTab == 1)
		{
			GamePlay.Instance().SelectInvenArmorSlotIdx = Index;
			GamePlay.Instance().SelectInvenArmorId = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.ARMOR, Index);
			// SEt ID
		}
		else if (GamePlay.Instance().SelectInventoryTab == 2)
		{
            GamePlay.Instance().SelectInvenJewelSlotIndex = Index;
            GamePlay.Instance().SelectInvenJewelIndex = InvenItemData.Instance().GetItemType((int)SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.JEWEL, Index));
		}
        else if (GamePlay.Instance().SelectInventoryTab == 3)
        {
            GamePlay.Instance().SelectInvenVehicleSlotIndex = Index;
            GamePlay.Instance().SelectInvenVehicleIndex = InvenItemData.Instance().GetItemType((int)SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.VEHICLE, Index));
        }

		UIRoot2D.GetComponent<Lobby_Home>().ShowPopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);
	}



	public void UpdateItem(int idx)
	{
		Index = idx;
	}
}
