/*
 * Holds the client's inventory in three linked collections: itemList maps each item index to its
 * Item record, sortInvenType keeps a list of indices per tab, and equipList maps equip slots to
 * item indices. Most queries name an item by tab and position. That position is turned into an
 * index through the tab list and then looked up in itemList. The getters return 0, an empty
 * string, NONE or -1 when the tab, position, slot or item is missing. Requests such as equip, sell
 * and level-up go to NetworkManager. AddItem, EquipItem, SellItem, RemoveItem and UpdateItemCnt
 * apply given indices, IDs and counts to the collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameInven : SingletonCShap<GameInven> 
{
	const int MAX_ITEM_COUNT_OF_TAB		=	30;
	Dictionary<UInt64, NetworkManager.Item > itemList = new Dictionary<UInt64, NetworkManager.Item >();						// 전체 아이템 목록
	Dictionary<EquipPosition, UInt64> equipList = new Dictionary<EquipPosition, UInt64>();		// 장비 목록

	public enum EquipPosition
	{
		None = 0,
		Costume,
		MainWeapon,
		SubWeapon,
		Mercenary1,
		Mercenary2,
		Vehicle,
		Jewelry,
	}

	/// <summary>
	/// Each tab lists item indices in the order they were first added. A UI position is an index
	/// into this list, so removing an item shifts every later position down by one.
	/// </summary>
	Dictionary<ItemData.INVEN_TYPE, List< UInt64 > > sortInvenType = new Dictionary<ItemData.INVEN_TYPE, List< UInt64 > >();

	internal void Clear()
	{
		itemList.Clear();
		equipList.Clear();
		sortInvenType.Clear();
	}

	List<UInt64> GetInvenTabItems(ItemData.INVEN_TYPE invenType)
	{
		// Returns null for a tab that has never received an item, so callers must check before
		// indexing.
		return (IsExistsInvenTab(invenType)) ? sortInvenType[invenType] : null;
	}

	/// <summary>
	/// Linear search of the tab. Returns the record of the first index whose ItemID matches, or
	/// null.
	/// </summary>
	NetworkManager.Item GetItem(ItemData.INVEN_TYPE invenType, UInt32 itemID)
	{
		List<UInt64> items = GetInvenTabItems(invenType);
		if (items != null)
		{
			foreach(UInt64 itemIdx in items)
			{
				UInt32 id = GetItemID(itemIdx);
				if (id.Equals(itemID))
					return itemList[itemIdx];
			}
		}
		return null;
	}

	/// <summary>
	/// Looks for the equipped item in the tab of its own InvenType and returns its position there.
	/// Returns -1 when the slot is empty or its item is no longer in itemList.
	/// </summary>
	internal int GetEquipItemPos(EquipPosition equipPos)
	{
		if (IsExistsEquipItem(equipPos))
		{
			List<UInt64> items = GetInvenTabItems(GetEquipItemInvenType(equipPos));
			
			for (int i = 0; i < items.Count; ++ i)
				if (items[i].Equals(equipList[equipPos]))
					return i;
		}

		return -1;
	}

	internal bool IsExistsItem(UInt64 itemIdx)
	{
		return itemList.ContainsKey(itemIdx);
	}

	internal bool IsExistsItem(ItemData.INVEN_TYPE invenType, UInt32 itemID)
	{
		return (GetItem(invenType, itemID) == null) ? false : true;
	}

	/// <summary>
	/// A position is valid when 0 &lt;= pos &lt; tab count. A missing tab counts as 0, so every
	/// position in it is invalid.
	/// </summary>
	internal bool IsExistsItem(ItemData.INVEN_TYPE invenType, int pos)
	{
		return pos >= 0 && pos < GetInvenItemCount(invenType);
	}

	internal bool IsExistsEquipItem(EquipPosition equipPos)
	{
		// The slot must exist and its item must still be in itemList. A slot whose item was
		// removed by selling or RemoveItem therefore reads as empty, even though equipList keeps
		// the entry.
		return equipList.ContainsKey(equipPos) && IsExistsItem(equipList[equipPos]);
	}

	internal bool IsExistsInvenTab(ItemData.INVEN_TYPE invenType)
	{
		return sortInvenType.ContainsKey(invenType);
	}

	internal bool IsEquipItem(ItemData.INVEN_TYPE invenType, int pos)
	{
		// True when the index at this position is held by any slot.
		return equipList.ContainsValue(GetItemIdx(invenType, pos));
	}

	private bool IsEqualsEquipItem(EquipPosition equipPos, UInt64 itemIdx)
	{
		return (IsExistsEquipItem(equipPos) && IsExistsItem(itemIdx) && itemIdx.Equals(equipList[equipPos]));
	}

	internal bool IsEqualsEquipItem(EquipPosition equipPos, ItemData.INVEN_TYPE invenType, int pos)
	{
		return IsEqualsEquipItem(equipPos, GetItemIdx(invenType, pos));
	}
		
	internal int AddItem(ref NetworkManager.Item item)
	{
		// Items without a tab are rejected with -1 and nothing is stored.
		if (item.InvenType == ItemData.INVEN_TYPE.NONE)
			return -1;

		// A new index is stored. For an index already present, the record is replaced only when it
		// is stackable, so a repeated non-stackable add keeps the old record.
		if (!itemList.ContainsKey(item.ItemIdx))
		{
			itemList.Add(item.ItemIdx, item);
		}
		else
		{
			if (item.Stack == ItemData.STACKABLE.STACKABLE)
				itemList[item.ItemIdx] = item;
		}

		// A slot is claimed only if the item names one and no item already holds it. A second item
		// naming the same slot is stored but left unequipped.
		if (item.EquipPos > 0 && !equipList.ContainsKey(item.EquipPos))
		{
			equipList.Add(item.EquipPos, item.ItemIdx);
		}

		if (!sortInvenType.ContainsKey(item.InvenType))
		{
			sortInvenType.Add(item.InvenType, new List<UInt64>());
		}
		
		// The INVENTORY new-tag flag is raised only when the index is new to its tab and the tab
		// is ARMOR or WEAPON.
		if (!sortInvenType[item.InvenType].Contains(item.ItemIdx))
		{
			sortInvenType[item.InvenType].Add(item.ItemIdx);

			if (SceneManager.GUIManager != null)
			{
				if (item.InvenType == ItemData.INVEN_TYPE.ARMOR)
				{
					SceneManager.GetGUIManagerScript().SetNewFlag(Lobby_Home.NEW_TAG.INVENTORY, true);
				}
				else if(item.InvenType == ItemData.INVEN_TYPE.WEAPON)
				{
					SceneManager.GetGUIManagerScript().SetNewFlag(Lobby_Home.NEW_TAG.INVENTORY, true);
				}
			}
		}

		// The sound plays on every accepted add, repeats included.
		if (SceneManager.SoundManager != null)
		{
			SceneManager.GetSoundManagerScript().OnStoreBuySound();
		}
		// This is the new item's position only when it was just appended. For an index already in
		// the tab, it is the last position of that tab.
		return sortInvenType[item.InvenType].Count - 1;
	}

	internal UInt64 GetItemIdx(ItemData.INVEN_TYPE invenType, UInt32 itemID)
	{
		NetworkManager.Item item = GetItem(invenType, itemID);
		if (item != null)
			return item.ItemIdx;
		return 0;
	}

	/// <summary>
	/// Returns 0 for an invalid position, and callers treat 0 as no item.
	/// </summary>
	internal UInt64 GetItemIdx(ItemData.INVEN_TYPE invenType, int pos)
	{
		if (IsExistsItem(invenType, pos))
			return GetInvenTabItems(invenType)[pos];
		return 0;
	}

	public UInt32 GetItemListCount()
	{
		return (UInt32)itemList.Count;
	}

	UInt32 GetItemID(UInt64 itemIdx)
	{
		return (IsExistsItem(itemIdx)) ? itemList[itemIdx].ItemID : 0;
	}

	UInt32 GetItemGrade(UInt64 itemIdx)
	{
		return (IsExistsItem(itemIdx)) ? itemList[itemIdx].Grade : 0;
	}

	UInt32 GetItemLevel(UInt64 itemIdx)
	{
		return (IsExistsItem(itemIdx)) ? itemList[itemIdx].ItemLevel : 0;
	}

	UInt32 GetItemExp(UInt64 itemIdx)
	{
		return (IsExistsItem(itemIdx)) ? itemList[itemIdx].Exp : 0;
	}


	/// <summary>
	/// These position-based getters resolve position to index through the tab list, then read the
	/// field. Each returns 0 when the position is out of range.
	/// </summary>
	internal UInt32 GetItemID(ItemData.INVEN_TYPE invenType, int pos)
	{
		if (IsExistsItem(invenType, pos))
			return GetItemID(GetInvenTabItems(invenType)[pos]);
		return 0;
	}

	internal UInt32 GetItemGrade(ItemData.INVEN_TYPE invenType, int pos)
	{
		if (IsExistsItem(invenType, pos))
			return GetItemGrade(GetInvenTabItems(invenType)[pos]);
		return 0;
	}

	internal UInt32 GetItemLevel(ItemData.INVEN_TYPE invenType, int pos)
	{
		if (IsExistsItem(invenType, pos))
			return GetItemLevel(GetInvenTabItems(invenType)[pos]);
		return 0;
	}

	internal UInt32 GetItemExp(ItemData.INVEN_TYPE invenType, int pos)
	{
		if (IsExistsItem(invenType, pos))
			return GetItemExp(GetInvenTabItems(invenType)[pos]);
		return 0;
	}

	internal UInt32 GetItemLevel(ItemData.INVEN_TYPE invenType, UInt32 itemID)
	{
		NetworkManager.Item item = GetItem(invenType, itemID);
		if (item != null)
			return item.ItemLevel;
		return 0;
	}

	internal string GetItemName(ItemData.INVEN_TYPE invenType, int pos)
	{
		if (IsExistsItem(invenType, pos))
			return SingletonCShap<ItemData>.Instance.GetItemName(GetItemID(invenType, pos));
		return string.Empty;
	}

	internal string GetItemName(EquipPosition equipPos)
	{
		if (IsExistsEquipItem(equipPos))
			return SingletonCShap<ItemData>.Instance.GetItemName(GetEquipItemID(equipPos));
		return string.Empty;
	}

	internal UInt32 GetEquipItemID(EquipPosition equipPos)
	{
		if (IsExistsEquipItem(equipPos))
			return itemList[equipList[equipPos]].ItemID;
		return 0;
	}

	internal UInt64 GetEquipItemIdx(EquipPosition equipPos)
	{
		if (IsExistsEquipItem(equipPos))
			return itemList[equipList[equipPos]].ItemIdx;
		return 0;
	}

	internal UInt32 GetEquipItemExp(EquipPosition equipPos)
	{
		if (IsExistsEquipItem(equipPos))
			return itemList[equipList[equipPos]].Exp;
		return 0;
	}

	internal UInt32 GetEquipItemLevel(EquipPosition equipPos)
	{
		if (IsExistsEquipItem(equipPos))
			return itemList[equipList[equipPos]].ItemLevel;
		return 0;
	}

	internal ItemData.INVEN_TYPE GetEquipItemInvenType(EquipPosition equipPos)
	{
		if (IsExistsEquipItem(equipPos))
			return itemList[equipList[equipPos]].InvenType;
		return ItemData.INVEN_TYPE.NONE;
	}

	internal UInt32 GetEquipItemGrade(EquipPosition equipPos)
	{
		if (IsExistsEquipItem(equipPos))
			return itemList[equipList[equipPos]].Grade;
		return 0;
	}

	internal int GetInvenItemCount(ItemData.INVEN_TYPE invenType)
	{
		return IsExistsInvenTab(invenType) ? sortInvenType[invenType].Count : 0;
	}
	
	/// <summary>
	/// The sound plays even when the index is unknown and nothing is upgraded.
	/// </summary>
	internal void UpgradeItem(UInt64 itemIdx, UInt32 itemID, UInt32 itemLevel)
	{
		if (IsExistsItem(itemIdx))
			itemList[itemIdx].UpgradeItem(itemID, itemLevel);

		if (SceneManager.SoundManager != null)
		{
			SceneManager.GetSoundManagerScript().OnStoreBuySound();
		}
	}

	internal UInt32 GetVehicleItemCount()					// 짐 소모량 GetConsumableItemCount
	{
		return GetConsumableItemCount(30301);

	}
	internal UInt32 GetChangeCharItemCount()				// 모모 GetConsumableItemCount
	{
		return GetConsumableItemCount(40003);
	}

	internal UInt32 GetSkillAirAttackCount()				// 에어 어택
	{
		return GetConsumableItemCount(40002);
	}

	internal UInt32 GetHPPotionCount()					 // hp 포션 소모 GetConsumableItemCount
	{

		return GetConsumableItemCount(40005);
	}

	internal UInt32 GetSkillMoaCount()						// 모아 GetConsumableItemCount
	{
		return GetConsumableItemCount(40001);
	}

	/// <summary>
	/// Returns RemainCnt of the first CONSUMABLE entry with this ID. Returns 0 when the tab or the
	/// item is absent. The wrappers above pass fixed IDs into this method.
	/// </summary>
	internal UInt32 GetConsumableItemCount(UInt32 itemID)
	{
		List<UInt64> items = IsExistsInvenTab(ItemData.INVEN_TYPE.CONSUMABLE) ? sortInvenType[ItemData.INVEN_TYPE.CONSUMABLE] : null;
		if (items != null)
		{
			foreach (UInt64 itemIdx in items)
			{
				if (IsExistsItem(itemIdx) && itemList[itemIdx].ItemID == itemID)
					return itemList[itemIdx].RemainCnt;
			}
		}
		return 0;
	}

	/// <summary>
	/// The request is sent only when the item at this position fits the slot. Otherwise neither
	/// callback is handed on.
	/// </summary>
	internal void EquipItem(NetCallback callback, NetCallback error, ItemData.INVEN_TYPE invenType, int invenPos, EquipPosition equipPos)
	{
		UInt64 itemIdx = GetItemIdx(invenType, invenPos);
		if (IsEquipablePosition(equipPos, itemIdx))
		{
			SingletonEx<NetworkManager>.Instance.EquipItem(callback, error, itemIdx, itemList[itemIdx].ItemID, (UInt32)equipPos);
		}
	}

	/// <summary>
	/// Sends slot 0, which EquipItem(itemIdx, itemID, equipPos) treats as None.
	/// </summary>
	internal void UnEquipItem(NetCallback callback, NetCallback error, ItemData.INVEN_TYPE invenType, int invenPos)
	{
		if (IsEquipItem(invenType, invenPos))
		{
			UInt64 itemIdx = GetItemIdx(invenType, invenPos);
			SingletonEx<NetworkManager>.Instance.EquipItem(callback, error, itemIdx, itemList[itemIdx].ItemID, (UInt32)0);
		}
	}

	
	
	/// <summary>
	/// The alert reads the item's name and sell price from itemList, so it has to come before the
	/// removal below. A remaining count of 0 drops the index from its tab and from itemList. Any
	/// other count is stored on the record.
	/// </summary>
	internal void SellItem(UInt64 itemIdx, UInt32 itemID, UInt32 remainCnt)
	{
		if (IsExistsItem(itemIdx))
		{
			SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(80002), 
				SingletonCShap<ItemData>.Instance.GetItemName(itemList[itemIdx].ItemID),
				SingletonCShap<ItemData>.Instance.GetItemSellPrice(itemList[itemIdx].ItemID)), null);

			if(remainCnt == 0)
			{
				if (IsExistsInvenTab(itemList[itemIdx].InvenType))
					sortInvenType[itemList[itemIdx].InvenType].Remove(itemIdx);

				itemList.Remove(itemIdx);
			}
			else
				itemList[itemIdx].SetItemCount(itemID, remainCnt);
		}
	}
	
	/// <summary>
	/// Same count rule as the local SellItem, without the alert. A count of 0 removes the item
	/// entirely.
	/// </summary>
	internal void RemoveItem(UInt64 itemIdx, UInt32 itemID, UInt32 remainCnt)
	{
		if (IsExistsItem(itemIdx))
		{
			if( remainCnt == 0 )
			{
				if (IsExistsInvenTab(itemList[itemIdx].InvenType))
					sortInvenType[itemList[itemIdx].InvenType].Remove(itemIdx);

				itemList.Remove(itemIdx);
			}
			else
				itemList[itemIdx].SetItemCount(itemID,  remainCnt);
		}
	}

	/// <summary>
	/// Same rule as RemoveItem. A count of 0 removes the item, and any other count is stored on the
	/// record.
	/// </summary>
	internal void UpdateItemCnt(UInt64 itemIdx,  UInt32 itemID, UInt32 remainCnt)												// 결합 블럭 수 셋팅.
	{
		if (IsExistsItem(itemIdx))
		{
			if (remainCnt == 0)
			{
				if (IsExistsInvenTab(itemList[itemIdx].InvenType))
					sortInvenType[itemList[itemIdx].InvenType].Remove(itemIdx);

				itemList.Remove(itemIdx);
			}
			else
				itemList[itemIdx].SetItemCount(itemID, remainCnt);
		}
	}


	internal void UpdateItemExp(UInt64 itemIdx, UInt32 itemID, UInt32 uiExp)				// 클리어 스테이지 보상용으로 받아온 블럭 갱신.
	{
		if( IsExistsItem(itemIdx) )
		{
			itemList[itemIdx].UpdateItemExp(itemID, uiExp);
		}
	}

	/// <summary>
	/// Equipped items cannot be sold. An itemCnt of 0 sells the whole stack. For example, with
	/// RemainCnt 5, itemCnt 0 sends 5 and itemCnt 2 sends 2. A non-stackable item with itemCnt 2
	/// sends nothing.
	/// </summary>
	internal void SellItem(NetCallback callback, NetCallback error, ItemData.INVEN_TYPE invenType, int invenPos, UInt32 itemCnt = 0)
	{
		if (IsEquipItem(invenType, invenPos) == false)
		{
			UInt64 itemIdx = GetItemIdx(invenType, invenPos);
			if (itemCnt > 0 && itemList[itemIdx].Stack == ItemData.STACKABLE.NONE)
				return;
			SingletonEx<NetworkManager>.Instance.SellItem(callback, error, itemIdx, itemList[itemIdx].ItemID, 
				((itemCnt == 0) ? itemList[itemIdx].RemainCnt : itemCnt));
		}
	}

	// 블럭 결합 및 레벨업
	internal void LevelUpItem(NetCallback callback, NetCallback error, ItemData.INVEN_TYPE invenType, int invenPos, uint shopId)
	{
		// The character ID sent is the item ID at GamePlay's selected slot position in the
		// MERCENARY tab, or 0 when that position is empty.
		UInt64 itemIdx = GetItemIdx(invenType, invenPos);
		int mercenaryIndex= GamePlay.Instance().SelectMercenarySlotIndex;
		uint charID = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, mercenaryIndex);
		SingletonEx<NetworkManager>.Instance.UpgradeItem(callback, error, shopId, charID, itemIdx);
	}

	internal void EquipItem(UInt64 itemIdx, UInt32 itemID, EquipPosition equipPos)
	{
		if (IsExistsItem(itemIdx))
		{
			// None removes the slot named by the item's stored EquipPos. This must run before
			// SetEquipPos below overwrites that value.
			if (equipPos == EquipPosition.None)
				equipList.Remove(itemList[itemIdx].EquipPos);
			else
			{
				// An existing slot is overwritten, even one whose item is gone; the item that held it
				// keeps its own EquipPos.
				if (equipList.ContainsKey(equipPos))
					equipList[equipPos] = itemIdx;
				else
					equipList.Add(equipPos, itemIdx);
			}

			itemList[itemIdx].SetEquipPos(itemID, equipPos);
		}

	}

	public NetCallback ResponseEquipItem(params object[] args)
	{
		return new NetCallback(this.ResponseEquipItem);
	}


	/// <summary>
	/// Only the listed slots accept items, and None or an unknown index returns false. Mercenary
	/// slots require ITEM_TYPE.MERCENARY. Every other slot requires ARMOR with the matching
	/// subtype, and both weapon slots share one subtype.
	/// </summary>
	private bool IsEquipablePosition(EquipPosition equipPos, UInt64 itemIdx)
	{
		if (IsExistsItem(itemIdx))
		{
				switch (equipPos)
				{
				  
				  case EquipPosition.Costume:
						return itemList[itemIdx].Type == ItemData.ITEM_TYPE.ARMOR && itemList[itemIdx].SubType == ItemData.SUBTYPE_COSTUME;
					
				  case EquipPosition.MainWeapon :
				  case EquipPosition.SubWeapon :
						return itemList[itemIdx].Type == ItemData.ITEM_TYPE.ARMOR && itemList[itemIdx].SubType == ItemData.SUBTYPE_WEAPON;
					
				  case EquipPosition.Mercenary1 :
				  case EquipPosition.Mercenary2 :
						return itemList[itemIdx].Type == ItemData.ITEM_TYPE.MERCENARY && itemList[itemIdx].SubType == ItemData.SUBTYPE_MERCENARY;
					
				  case EquipPosition.Vehicle :
						return itemList[itemIdx].Type == ItemData.ITEM_TYPE.ARMOR && itemList[itemIdx].SubType == ItemData.SUBTYPE_VEHICLE;
					
				  case EquipPosition.Jewelry :
						return itemList[itemIdx].Type == ItemData.ITEM_TYPE.ARMOR && itemList[itemIdx].SubType == ItemData.SUBTYPE_JEWEL;
				}
		}

		return false;
	}

	internal void UnEquip(EquipPosition pos)
	{
		// Only the slot entry is removed. The item's own EquipPos is left unchanged.
		equipList.Remove(pos);
	}

	/// <summary>
	/// These type getters pass the equipped item's ID, or 0 for an empty slot, to the matching data
	/// table.
	/// </summary>
	public int GetMainWeaponType()
	{
		return WeaponData.Instance().GetWeaponIndex(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.MainWeapon));
	}

	public int GetSubWeaponType()
	{

		return WeaponData.Instance().GetWeaponIndex(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.SubWeapon));
	}

	public int GetMercenary1Type()
	{
		return CharacterData.Instance().GetCharType(SingletonCShap<GameInven>.Instance.GetEquipItemID(EquipPosition.Mercenary1));
	}
	public int GetMercenary2Type()
	{
		return CharacterData.Instance().GetCharType(SingletonCShap<GameInven>.Instance.GetEquipItemID(EquipPosition.Mercenary2));
	}

	public int GetArmorType()
	{
		return InvenItemData.Instance().GetItemType(SingletonCShap<GameInven>.Instance.GetEquipItemID(EquipPosition.Costume));
	}
	public int GetJewelryType()
	{
		return InvenItemData.Instance().GetItemType(SingletonCShap<GameInven>.Instance.GetEquipItemID(EquipPosition.Jewelry));
	}
	public int GetVehicleType()
	{
		return InvenItemData.Instance().GetItemType(SingletonCShap<GameInven>.Instance.GetEquipItemID(EquipPosition.Vehicle) );
	}
}
