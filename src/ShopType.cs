/*
 * Binds shop items to ShopID components. Weapon and armor upgrade types fill the ShopID on this
 * object with the next upgrade of the selected inventory item, both on enable and on every frame,
 * so changing the selection updates it. Other types fill the child ShopIDs in order from
 * ShopData's list for the type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(ShopID))]
public class ShopType : MonoBehaviour
{
	public ShopData.SHOPTYPE shopType;
	public ShopID[]			itemUIList;

	private UIButton[]		buttonList;

	void OnEnable()
	{
		if (enabled == true) {
			switch(shopType) {
			case ShopData.SHOPTYPE.UpgradeWeapon:
				GetComponent<ShopID>().SetShopID(SingletonCShap<ShopData>.Instance.GetNextUpgradeWeapon(GamePlay.Instance().SelectInvenWeaponId));
				break;
			case ShopData.SHOPTYPE.UpgradeArmor:
				GetComponent<ShopID>().SetShopID(SingletonCShap<ShopData>.Instance.GetNextUpgradeArmor(GamePlay.Instance().SelectInvenArmorId));
				break;
			default:
				if (itemUIList.Length == 0) {
					// Found children are sorted by name to match the list order; this includes the
					// ShopID on this object.
					itemUIList = GetComponentsInChildren<ShopID>().OrderBy(item => item.name).ToArray();
				}
				List<UInt32> shopIDList = SingletonCShap<ShopData>.Instance.GetShopTypeList(shopType);
				if (shopIDList != null) {
					// Only as many items are filled as both lists hold; extra slots are not set.
					int maxSize = shopIDList.Count > itemUIList.Length ? itemUIList.Length : shopIDList.Count;
					for (int idx = 0; idx < maxSize; ++idx) {
						itemUIList[idx].SetShopID(shopIDList[idx]);
					}
				}
				break;
			}
		}
	}

	void Update()
	{
		if (shopType == ShopData.SHOPTYPE.UpgradeWeapon) {
			GetComponent<ShopID>().SetShopID(SingletonCShap<ShopData>.Instance.GetNextUpgradeWeapon(GamePlay.Instance().SelectInvenWeaponId));
		} else if (shopType == ShopData.SHOPTYPE.UpgradeArmor) {
			GetComponent<ShopID>().SetShopID(SingletonCShap<ShopData>.Instance.GetNextUpgradeArmor(GamePlay.Instance().SelectInvenArmorId));
		}
	}
}
