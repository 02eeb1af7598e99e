/*
 * Refreshes the weapon detail popup every frame from the selected inventory slot and the selected
 * weapon ID. It picks between the upgrade and max-level buttons and among the use, using and
 * release buttons, then writes the damage and fire-rate labels with their per-level bonuses.
 */
using UnityEngine;

public class GUI_Popup_InvenWeaponDesc : MonoBehaviour 
{
	public GameObject	BtnUpgrade;
	public GameObject	BtnMaxLevel;
	public GameObject	BtnUse;
	public GameObject	BtnUse2;
	public GameObject	BtnUsing;
	public GameObject	BtnDescRelease;
	public GameObject 	LabelDamage;
	public GameObject 	LabelDamagePlus;
	public GameObject	LabelDelay;
	public GameObject	LabelDelayPlus;
	
	void	Start () 
	{
	}
	
	void	Update () 
	{
		int selectInvenWeaponSlotIdx = GamePlay.Instance().SelectInvenWeaponSlotIdx;
		
		// Whether an upgrade exists is checked on the item in the selected slot. If none exists,
		// the max-level button takes its place.
		if (SingletonCShap<ShopData>.Instance.IsExistsNextUpgradeWeapon(
			SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.WEAPON, selectInvenWeaponSlotIdx)))
		{
			BtnUpgrade.SetActive(true);
			BtnMaxLevel.SetActive(false);
		}
		else
		{
			BtnUpgrade.SetActive(false);
			BtnMaxLevel.SetActive(true);
		}
		
		// 상단 버튼
		// 현재 인벤토리 웨폰 id
		uint equipWeaponId = SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.SubWeapon);
		// For an equipped weapon, release is offered only when it is the one in the SubWeapon
		// position; otherwise the Using button shows. Unequipped weapons get both use buttons
		// instead.
		if (SingletonCShap<GameInven>.Instance.IsEquipItem(ItemData.INVEN_TYPE.WEAPON, GamePlay.Instance().SelectInvenWeaponSlotIdx))
		{
			BtnUse.SetActive(false);
			BtnUse2.SetActive(false);
			if (GamePlay.Instance().SelectInvenWeaponId == equipWeaponId)
			{
				BtnDescRelease.SetActive(true);
				BtnUsing.SetActive(false);
			}
			else
			{
				BtnDescRelease.SetActive(false);
				BtnUsing.SetActive(true);
			}
		}
		else
		{
			BtnUse.SetActive(true);
			BtnUse2.SetActive(true);
			BtnDescRelease.SetActive(false);
			BtnUsing.SetActive(false);
		}
		
		// 능력치
		int index = WeaponData.Instance().GetWeaponIndex(GamePlay.Instance().SelectInvenWeaponId);
		uint itemLevel = SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.WEAPON, 
							WeaponData.Instance().Weapon[index].ItemID);
		
		// 데미지
		float damage = WeaponData.Instance().Weapon[index].UIDamage;
		LabelDamage.GetComponent<UILabel>().text = damage.ToString();
		
		if (itemLevel > 1)
		{
			// The damage bonus is linear in levels above 1. For example, UpDamage 4 at level 3
			// shows "+8".
			int upDamage = WeaponData.Instance().Weapon[index].UpDamage * ((int)itemLevel - 1);
			LabelDamagePlus.GetComponent<UILabel>().text = "+" + upDamage.ToString();
		}
		else
		{
			LabelDamagePlus.GetComponent<UILabel>().text = "";
		}
		
		// 연사속도
		float delay = WeaponData.Instance().Weapon[index].Delay;
		// A lower delay shows as a higher rate. For example, a delay of 0.3 displays (1.1 − 0.3) ×
		// 100 = 80.
		float speed = (1.1f - delay) * 100.0f;
		LabelDelay.GetComponent<UILabel>().text = speed.ToString();
		
		if (itemLevel > 1)
		{
			// The fire-rate bonus shown is just the number of levels above 1, so level 4 displays
			// "+3".
			uint upSpeed = itemLevel-1;
			LabelDelayPlus.GetComponent<UILabel>().text = "+" + upSpeed.ToString();
		}
		else
		{
			LabelDelayPlus.GetComponent<UILabel>().text = "";
		}
	}
}
