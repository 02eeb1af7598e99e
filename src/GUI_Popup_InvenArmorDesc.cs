/*
 * Keeps the description buttons and stat labels of the inventory detail popup in line with
 * whichever tab is open. GamePlay.SelectInventoryTab picks the branch: 1 is armor, 2 is jewel and
 * 3 is vehicle, and any other value leaves everything as it was. Upgrade and max-level buttons are
 * shown only for armor. For all three tabs the use/release pair follows whether the selected
 * slot's item is equipped. Armor additionally shows base HP and speed, plus per-level bonuses.
 */
using UnityEngine;

public class GUI_Popup_InvenArmorDesc : MonoBehaviour 
{
	public GameObject	BtnUpgrade;
	public GameObject	BtnMaxLevel;
	public GameObject	BtnDescUse;
	public GameObject	BtnDescRelease;
	public GameObject	LabelHP;
	public GameObject	LabelUpHP;
	public GameObject	LabelSpeed;
	public GameObject	LabelUpSpeed;
	
	/// <summary>
	/// All four buttons start hidden so none flashes before the first Update picks the right ones.
	/// </summary>
	void	Start () 
	{
		BtnUpgrade.SetActive(false);
		BtnMaxLevel.SetActive(false);
		BtnDescUse.SetActive(false);
		BtnDescRelease.SetActive(false);
	}
	
	void	Update () 
	{
		// 갑옷 인벤 열림
		if (GamePlay.Instance().SelectInventoryTab == 1)
		{
			// 갑옷 인벤의 선택된 슬롯 인덱스
			int selectInvenArmorSlotIdx = GamePlay.Instance().SelectInvenArmorSlotIdx;
			
			// If a next upgrade exists for the item in the selected armor slot, the upgrade button
			// shows; otherwise the max-level button replaces it.
			if (SingletonCShap<ShopData>.Instance.IsExistsNextUpgradeArmor(
				SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.ARMOR, selectInvenArmorSlotIdx)))
			{
				BtnUpgrade.SetActive(true);
				BtnMaxLevel.SetActive(false);
			}
			else
			{
				BtnUpgrade.SetActive(false);
				BtnMaxLevel.SetActive(true);
			}
			
			if (SingletonCShap<GameInven>.Instance.IsEquipItem(ItemData.INVEN_TYPE.ARMOR, selectInvenArmorSlotIdx))
				UsingDesc();
			else
				SelectingDesc();
			
			// 능력치
			int index = InvenItemData.Instance().GetItemIndex(ItemData.INVEN_TYPE.ARMOR, GamePlay.Instance().SelectInvenArmorId);
			if (index != -1)
			{
				int hp = InvenItemData.Armor[index].HP;
				uint itemLevel = SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.ARMOR, InvenItemData.Armor[index].ItemID);
				// The bonus grows linearly from level 1. For example, UpHP 5 at item level 3 gives
				// 5 × 2 = +10.
				int upHP = InvenItemData.Armor[index].UpHP * ((int)itemLevel - 1);
				LabelHP.GetComponent<UILabel>().text = hp.ToString();
				
				float movespeed = InvenItemData.Armor[index].MoveSpeed;
				float upSpeed = InvenItemData.Armor[index].UpSpeed * (int)(itemLevel - 1);
				LabelSpeed.GetComponent<UILabel>().text = movespeed.ToString();
				
				// At level 1 the bonus labels are cleared, so a value left over from a
				// higher-level item does not linger.
				if (itemLevel > 1)
				{
					LabelUpHP.GetComponent<UILabel>().text = "+" + upHP.ToString();
					LabelUpSpeed.GetComponent<UILabel>().text = "+" + upSpeed.ToString();
				}
				else
				{
					LabelUpHP.GetComponent<UILabel>().text = "";
					LabelUpSpeed.GetComponent<UILabel>().text = "";
				}
			}
		}
		
		// 보석 인벤 열림
		else if (GamePlay.Instance().SelectInventoryTab == 2)
		{
			BtnUpgrade.SetActive(false);
			BtnMaxLevel.SetActive(false);
			
			if(SingletonCShap<GameInven>.Instance.IsEqualsEquipItem(GameInven.EquipPosition.Jewelry,  ItemData.INVEN_TYPE.JEWEL,GamePlay.Instance().SelectInvenJewelSlotIndex))
				UsingDesc();
			else
				SelectingDesc();
		}
		
		// 마운트 인벤 열림
		else if (GamePlay.Instance().SelectInventoryTab == 3)
		{
			BtnUpgrade.SetActive(false);
			BtnMaxLevel.SetActive(false);
			
			if(SingletonCShap<GameInven>.Instance.IsEqualsEquipItem(GameInven.EquipPosition.Vehicle,  ItemData.INVEN_TYPE.VEHICLE,GamePlay.Instance().SelectInvenVehicleSlotIndex))
				UsingDesc();
			else
				SelectingDesc();
		}
	}
	
	/// <summary>
	/// UsingDesc and SelectingDesc are mutually exclusive toggles, so exactly one of use or release
	/// is visible after either call.
	/// </summary>
	void UsingDesc()
	{
		BtnDescUse.SetActive(false);
		BtnDescRelease.SetActive(true);
	}
	void SelectingDesc()
	{
		BtnDescUse.SetActive(true);
		BtnDescRelease.SetActive(false);
	}
}
