/*
 * Refills the UILabel on the same GameObject every frame with text chosen by the integer
 * LabelType. The text is read from game singletons such as GamePlay, GameNetwork, GameUsers,
 * ShopData, GameInven, CharacterData and SkillData. Update starts from an empty string, fills it
 * in one case of a large switch, and then assigns it to the label. Any LabelType without a case,
 * or a case that sets nothing, therefore blanks the label. Many cases share selection state held
 * in GamePlay: shop focus indices, the selected inventory weapon and armor ids and slots, the
 * selected mercenary slot, the inventory tab and the mission tab item.
 */
using UnityEngine;

public class GUI_Label : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		// The label is looked up again on every frame. A GameObject without a UILabel makes Update
		// return before any singleton is read.
		this._label = base.gameObject.GetComponent<UILabel>();
		if (this._label == null)
		{
			return;
		}
		// This is the default for types 10, 21, 43, 44, 55 and 61, for unmatched types, and for
		// branches that assign nothing, so all of these clear the label.
		string text = string.Empty;
		// The focused shop list index, used both to pick a ShopData.Item entry and as a category
		// code (0, 1, 2, 7) in types 7, 8 and 42.
		int shopListFocusIndex = GamePlay.Instance().ShopListFocusIndex;
		int shopItemFocusSlotIndex = GamePlay.Instance().ShopItemFocusSlotIndex;
		// This runs for every LabelType before the switch; a store weapon list without an entry at
		// the focused slot gives 0.
		uint id = shopItemFocusSlotIndex < GameNetwork.Instance().StoreWeaponList.Length ? GameNetwork.Instance().StoreWeaponList[shopItemFocusSlotIndex].Id : 0u;
		switch (this.LabelType)
		{
		case 1:
			text = "Lv. " + GameNetwork.Instance().Player.PlayerLevel;
			break;
		case 2:
			text = "score: " + GameNetwork.Instance().Player.Score;
			break;
		case 3:
			text = GameUsers.Instance().PlayerGameInfo.Crystal.ToString();
			break;
		case 4:
			text = GameUsers.Instance().PlayerGameInfo.GameMoney.ToString();
			break;
		case 5:
			// Types 5 and 6 index ShopData.Item directly with the focused list index, so that
			// index must lie inside the list.
			text = ShopData.Instance.Item[shopListFocusIndex].nameKor;
			break;
		case 6:
			text = ShopData.Instance.Item[shopListFocusIndex].desc;
			break;
		// Upgrade caption for the focused shop entry: 1 is the selected weapon, 7 the selected
		// armor, 2 move speed; 0 and any other index give empty text.
		case 7:
		{
			int nextMoveSpeedLevel = 0;
			if (shopListFocusIndex == 0)
			{
			}
			else if (shopListFocusIndex == 1)
			{
				// The caption uses ItemData's level of the weapon the selected one upgrades into,
				// not the level of the selected weapon itself.
				if (ShopData.Instance.IsExistsNextUpgradeWeapon(GamePlay.Instance().SelectInvenWeaponId))
				{
					text = string.Format("UP.{0}", ItemData.Instance.GetItemLevel(ShopData.Instance.GetNextUpgradeWeapon(GamePlay.Instance().SelectInvenWeaponId)));
				}
				else
				{
					text = "최대레벨";
				}
			}
			else if (shopListFocusIndex == 7)
			{
				if (ShopData.Instance.IsExistsNextUpgradeArmor(GamePlay.Instance().SelectInvenArmorId))
				{
					text = string.Format("UP.{0}", ItemData.Instance.GetItemLevel(ShopData.Instance.GetNextUpgradeArmor(GamePlay.Instance().SelectInvenArmorId)));
				}
				else
				{
					text = "최대레벨";
				}
			}
			else if (shopListFocusIndex == 2)
			{
				// The label shows the level after one more upgrade, so at MoveSpeedLevel 3 it
				// reads "Lv.4". Once level + 1 exceeds MAX_MOVE_SPEED_LEVEL, the max-level literal
				// is shown instead.
				nextMoveSpeedLevel = GameNetwork.Instance().Player.MoveSpeedLevel;
				nextMoveSpeedLevel++;
				if (nextMoveSpeedLevel <= GameNetwork.MAX_MOVE_SPEED_LEVEL)
				{
					text = "Lv." + nextMoveSpeedLevel;
				}
				else
				{
					text = "최대레벨";
				}
			}
			else
			{
				text = string.Empty;
			}
			break;
		}
		// Price of the next upgrade, under the same indices as type 7.
		case 8:
			if (shopListFocusIndex == 0)
			{
			}
			else if (shopListFocusIndex == 1)
			{
				// A price of -1 is shown as empty text rather than as the number.
				int shopItemPrice = ShopData.Instance.GetShopItemPrice(ShopData.Instance.GetNextUpgradeWeapon(GamePlay.Instance().SelectInvenWeaponId), ShopData.SALEMETHOD.Gold);
				text = ((shopItemPrice != -1) ? shopItemPrice.ToString() : string.Empty);
			}
			else if (shopListFocusIndex == 7)
			{
				int shopItemPrice = ShopData.Instance.GetShopItemPrice(ShopData.Instance.GetNextUpgradeArmor(GamePlay.Instance().SelectInvenArmorId), ShopData.SALEMETHOD.Gold);
				text = ((shopItemPrice != -1) ? shopItemPrice.ToString() : string.Empty);
			}
			else if (shopListFocusIndex == 2)
			{
				// At the max level the price is blank. Below it, the table is indexed by the
				// current level minus one, so at level 1 the cost shown is
				// MoveSpeedUpgradeGold[0].
				if (GameNetwork.Instance().Player.MoveSpeedLevel < GameNetwork.MAX_MOVE_SPEED_LEVEL)
				{
					text = GameNetwork.Instance().MoveSpeedUpgradeGold[(int)(GameNetwork.Instance().Player.MoveSpeedLevel - 1u)].ToString();
				}
				else
				{
					text = string.Empty;
				}
			}
			else
			{
				// Any other focus index falls back to the gold price string of that ShopData.Item
				// entry's shopID.
				text = ShopData.Instance.GetStringShopItemPrice(ShopData.Instance.Item[shopListFocusIndex].shopID, ShopData.SALEMETHOD.Gold);
			}
			break;
		case 9:
			// MainCharType is cast to int and used as the row index into CharacterData.Character.
			text = CharacterData.Instance().Character[(int)GamePlay.Instance().MainCharType].NameKor;
			break;
		case 10:
			break;
		case 11:
			text = SingletonCShap<GameInven>.Instance.GetSkillMoaCount().ToString();
			break;
		case 12:
			text = SingletonCShap<GameInven>.Instance.GetSkillAirAttackCount().ToString();
			break;
		case 13:
			text = SingletonCShap<GameInven>.Instance.GetChangeCharItemCount().ToString();
			break;
		case 14:
			text = "Lv." + GamePlay.Instance().GetSelectInvenSlotWeaponLevel();
			break;
		case 15:
			text = SingletonCShap<GameInven>.Instance.GetVehicleItemCount().ToString();
			break;
		case 19:
			// The label shows the equipped main weapon's level while a next upgrade exists, "MAX"
			// when none exists, and nothing when the slot is empty.
			if (SingletonCShap<GameInven>.Instance.IsExistsEquipItem(GameInven.EquipPosition.MainWeapon))
			{
				if (SingletonCShap<ShopData>.Instance.IsExistsNextUpgradeWeapon(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.MainWeapon)))
				{
					text = SingletonCShap<GameInven>.Instance.GetEquipItemLevel(GameInven.EquipPosition.MainWeapon).ToString();
				}
				else
				{
					text = "MAX";
				}
			}
			else
			{
				text = string.Empty;
			}
			break;
		case 20:
			// Same rules as type 19, applied to the sub-weapon slot.
			if (SingletonCShap<GameInven>.Instance.IsExistsEquipItem(GameInven.EquipPosition.SubWeapon))
			{
				if (SingletonCShap<ShopData>.Instance.IsExistsNextUpgradeWeapon(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.SubWeapon)))
				{
					text = SingletonCShap<GameInven>.Instance.GetEquipItemLevel(GameInven.EquipPosition.SubWeapon).ToString();
				}
				else
				{
					text = "MAX";
				}
			}
			else
			{
				text = string.Empty;
			}
			break;
		case 21:
			break;
		case 22:
		{
			// The shown level is the larger of the stored level and the level ExpData derives from
			// the stored exp. A stored 3 with exp worth level 5 shows "Lv.5". An ID of 0 gives
			// empty text.
			uint mercenaryID = SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Mercenary1);
			uint mercenaryLevel = SingletonCShap<GameInven>.Instance.GetEquipItemLevel(GameInven.EquipPosition.Mercenary1);
			uint exp = SingletonCShap<GameInven>.Instance.GetEquipItemExp(GameInven.EquipPosition.Mercenary1);
			uint level = SingletonCShap<ExpData>.Instance.GetLevel(exp);
			if (level > mercenaryLevel)
			{
				mercenaryLevel = level;
			}
			if (mercenaryID > 0u)
			{
				text = "Lv." + mercenaryLevel;
			}
			else
			{
				text = string.Empty;
			}
			break;
		}
		case 23:
			// The mercenary is named only when the equipped ID is nonzero; otherwise the label
			// stays empty.
			if (SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Mercenary1) > 0u)
			{
				text = SingletonCShap<ItemData>.Instance.GetItemName(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Mercenary1));
			}
			break;
		case 24:
			text = "Lv." + GamePlay.Instance().GetSelectInvenSlotWeaponLevel();
			break;
		case 25:
			// Unlike type 7, this shows GameInven's level for the selected weapon id itself,
			// prefixed with "UP.".
			if (!ShopData.Instance.IsExistsNextUpgradeWeapon(GamePlay.Instance().SelectInvenWeaponId))
			{
				text = "MAX";
			}
			else
			{
				text = "UP." + SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.WEAPON, GamePlay.Instance().SelectInvenWeaponId);
			}
			break;
		case 26:
			text = SingletonCShap<GameInven>.Instance.GetHPPotionCount().ToString();
			break;
		case 27:
			text = SingletonCShap<ItemData>.Instance.GetItemName(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Jewelry));
			break;
		case 28:
			text = SingletonCShap<ItemData>.Instance.GetItemName(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Vehicle));
			break;
		case 29:
			// Armor counterpart of type 25, using the selected armor id.
			if (!ShopData.Instance.IsExistsNextUpgradeArmor(GamePlay.Instance().SelectInvenArmorId))
			{
				text = "MAX";
			}
			else
			{
				text = "UP." + SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.ARMOR, GamePlay.Instance().SelectInvenArmorId);
			}
			break;
		case 30:
		{
			int selectMercenarySlotIndex = GamePlay.Instance().SelectMercenarySlotIndex;
			// Types 30 and 33 to 37 need both a selected mercenary slot (-1 means none) and
			// NetworkManager.enabledNetwork. The slot's item id is then turned into a
			// CharacterData row index by GetCharType.
			if (selectMercenarySlotIndex != -1 && SingletonEx<NetworkManager>.Instance.enabledNetwork)
			{
				uint itemID = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex);
				int mercenaryCharIndex = CharacterData.Instance().GetCharType(itemID);
				text = CharacterData.Instance().Character[mercenaryCharIndex].NameKor;
			}
			break;
		}
		case 31:
		{
			int selectMercenarySlotIndex = GamePlay.Instance().SelectMercenarySlotIndex;
			// Types 31 and 32 check only the slot, not the network flag. Type 31 picks one literal
			// when the mercenary is equipped and another when it is only owned.
			if (selectMercenarySlotIndex != -1)
			{
				if (SingletonCShap<GameInven>.Instance.IsEquipItem(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex))
				{
					text = "사용중";
				}
				else
				{
					text = "보유중";
				}
			}
			break;
		}
		case 32:
		{
			int selectMercenarySlotIndex = GamePlay.Instance().SelectMercenarySlotIndex;
			if (selectMercenarySlotIndex != -1)
			{
				// The label is the mercenary's grade followed by a suffix literal.
				text = SingletonCShap<GameInven>.Instance.GetItemGrade(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex).ToString() + "성";
			}
			break;
		}
		case 33:
		{
			int selectMercenarySlotIndex = GamePlay.Instance().SelectMercenarySlotIndex;
			if (selectMercenarySlotIndex != -1 && SingletonEx<NetworkManager>.Instance.enabledNetwork)
			{
				uint itemID = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex);
				int mercenaryCharIndex = CharacterData.Instance().GetCharType(itemID);
				text = CharacterData.Instance().Character[mercenaryCharIndex].Desc;
			}
			break;
		}
		case 34:
		{
			int selectMercenarySlotIndex = GamePlay.Instance().SelectMercenarySlotIndex;
			if (selectMercenarySlotIndex != -1 && SingletonEx<NetworkManager>.Instance.enabledNetwork)
			{
				uint itemID = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex);
				int mercenaryCharIndex = CharacterData.Instance().GetCharType(itemID);
				// The skill name is reached through the character row's PassiveSkillIndex into
				// SkillData.Skill.
				int passiveSkillIndex = CharacterData.Instance().Character[mercenaryCharIndex].PassiveSkillIndex;
				text = SkillData.Instance().Skill[passiveSkillIndex].Name;
			}
			break;
		}
		case 35:
		{
			int selectMercenarySlotIndex = GamePlay.Instance().SelectMercenarySlotIndex;
			if (selectMercenarySlotIndex != -1 && SingletonEx<NetworkManager>.Instance.enabledNetwork)
			{
				uint itemID = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex);
				int mercenaryCharIndex = CharacterData.Instance().GetCharType(itemID);
				int passiveSkillIndex = CharacterData.Instance().Character[mercenaryCharIndex].PassiveSkillIndex;
				int grade = (int)SingletonCShap<GameInven>.Instance.GetItemGrade(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex);
				// The skill's Desc is a format string whose {0} is filled with the percentage
				// SkillData gives for this skill at the mercenary's grade. The result is prefixed
				// with "- ".
				text = "- " + string.Format(SkillData.Instance().Skill[passiveSkillIndex].Desc, SkillData.Instance().GetLabelPercentByIndex(passiveSkillIndex, grade));
			}
			break;
		}
		case 36:
		{
			int selectMercenarySlotIndex = GamePlay.Instance().SelectMercenarySlotIndex;
			if (selectMercenarySlotIndex != -1 && SingletonEx<NetworkManager>.Instance.enabledNetwork)
			{
				uint itemID = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex);
				int mercenaryCharIndex = CharacterData.Instance().GetCharType(itemID);
				int activeSkillIndex = CharacterData.Instance().Character[mercenaryCharIndex].ActiveSkillIndex;
				text = SkillData.Instance().Skill[activeSkillIndex].Name;
			}
			break;
		}
		case 37:
		{
			int selectMercenarySlotIndex = GamePlay.Instance().SelectMercenarySlotIndex;
			if (selectMercenarySlotIndex != -1 && SingletonEx<NetworkManager>.Instance.enabledNetwork)
			{
				uint itemID = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex);
				int mercenaryCharIndex = CharacterData.Instance().GetCharType(itemID);
				int activeSkillIndex = CharacterData.Instance().Character[mercenaryCharIndex].ActiveSkillIndex;
				int grade = (int)SingletonCShap<GameInven>.Instance.GetItemGrade(ItemData.INVEN_TYPE.MERCENARY, selectMercenarySlotIndex);
				// Same as type 35 for the active skill, with the cooldown value from
				// GetLabelCooltimeByIndex filling {0}.
				text = "- " + string.Format(SkillData.Instance().Skill[activeSkillIndex].Desc, SkillData.Instance().GetLabelCooltimeByIndex(activeSkillIndex, grade));
			}
			break;
		}
		case 41:
		{
			text = "Lv." + GamePlay.Instance().GetPlayerLevel();
			break;
		}
		case 42:
			// Focus 1 names the selected weapon and focus 7 names the selected armor. Any other
			// focus index leaves the text empty.
			if (shopListFocusIndex == 1)
			{
				text = SingletonCShap<ItemData>.Instance.GetItemName(GamePlay.Instance().SelectInvenWeaponId);
			}
			else if (shopListFocusIndex == 7)
			{
				text = SingletonCShap<ItemData>.Instance.GetItemName(GamePlay.Instance().SelectInvenArmorId);
			}
			break;
		case 43:
			break;
		case 44:
			break;
		case 47:
			text = ShopData.Instance.GetItemStatus(GamePlay.Instance().SelectWeaponShopID);
			break;
		case 48:
		case 49:
			text = GamePlay.Instance().strBuyResult;
			break;
		case 51:
		{
			// The inventory tab is mapped to an inventory type and that tab's selected slot: 0 is
			// weapon, 1 armor, 2 jewel, 3 vehicle. Any other tab keeps NONE and -1.
			ItemData.INVEN_TYPE invenType = ItemData.INVEN_TYPE.NONE;
			int slotIndex = -1;
			switch (GamePlay.Instance().SelectInventoryTab)
			{
			case 0:
				invenType = ItemData.INVEN_TYPE.WEAPON;
				slotIndex = GamePlay.Instance().SelectInvenWeaponSlotIdx;
				break;
			case 1:
				invenType = ItemData.INVEN_TYPE.ARMOR;
				slotIndex = GamePlay.Instance().SelectInvenArmorSlotIdx;
				break;
			case 3:
				invenType = ItemData.INVEN_TYPE.VEHICLE;
				slotIndex = GamePlay.Instance().SelectInvenVehicleSlotIndex;
				break;
			case 2:
				invenType = ItemData.INVEN_TYPE.JEWEL;
				slotIndex = GamePlay.Instance().SelectInvenJewelSlotIndex;
				break;
			}
			// Only weapon and armor get an upgrade caption. Jewel and vehicle tabs, and a slot of
			// -1, produce empty text.
			if (invenType == ItemData.INVEN_TYPE.WEAPON && slotIndex != -1)
			{
				if (ShopData.Instance.IsExistsNextUpgradeWeapon(SingletonCShap<GameInven>.Instance.GetItemID(invenType, slotIndex)))
				{
					text = string.Format("UP. {0}", SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.WEAPON, slotIndex));
				}
				else
				{
					text = "MAX";
				}
			}
			else if (invenType == ItemData.INVEN_TYPE.ARMOR && slotIndex != -1)
			{
				if (ShopData.Instance.IsExistsNextUpgradeArmor(SingletonCShap<GameInven>.Instance.GetItemID(invenType, slotIndex)))
				{
					text = string.Format("UP. {0}", SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.ARMOR, slotIndex));
				}
				else
				{
					text = "MAX";
				}
			}
			else
			{
				text = string.Empty;
			}
			break;
		}
		case 52:
			text = GamePlay.Instance().GetInvenItemNameByTable(GamePlay.Instance().SelectInventoryTab);
			break;
		case 53:
		{
			if (GamePlay.Instance().SelectInventoryTab == 0)
			{
				// The value is 20 plus the weapon's level, so a level 5 weapon gives 25. Tab 1
				// shows only the caption literal with no number.
				int itemLevel = (int)SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.WEAPON, GamePlay.Instance().SelectInvenWeaponSlotIdx);
				text = "공격력 : " + (20 + itemLevel);
			}
			else if (GamePlay.Instance().SelectInventoryTab == 1)
			{
				text = "방어력 : ";
			}
			break;
		}
		case 54:
		{
			if (GamePlay.Instance().SelectInventoryTab == 0)
			{
				// Same pattern with 30 plus the level, so level 5 gives 35. Tab 1 clears the
				// label.
				int itemLevel = (int)SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.WEAPON, GamePlay.Instance().SelectInvenWeaponSlotIdx);
				text = "연사력 : " + (30 + itemLevel);
			}
			else if (GamePlay.Instance().SelectInventoryTab == 1)
			{
				text = string.Empty;
			}
			break;
		}
		case 55:
			break;
		case 56:
			// The description comes from the tab: the weapon by its slot's item id, armor by the
			// selected armor id, and jewel and vehicle by their selected indices. Other tabs leave
			// the text empty.
			switch (GamePlay.Instance().SelectInventoryTab)
			{
			case 0:
				text = WeaponData.Instance().GetDescription(SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.WEAPON, GamePlay.Instance().SelectInvenWeaponSlotIdx));
				break;
			case 1:
				text = InvenItemData.Instance().GetItemDesc(ItemData.INVEN_TYPE.ARMOR, GamePlay.Instance().SelectInvenArmorId);
				break;
			case 2:
				text = InvenItemData.Instance().GetItemDesc(ItemData.INVEN_TYPE.JEWEL, GamePlay.Instance().SelectInvenJewelIndex);
				break;
			case 3:
				text = InvenItemData.Instance().GetItemDesc(ItemData.INVEN_TYPE.VEHICLE, GamePlay.Instance().SelectInvenVehicleIndex);
				break;
			}
			break;
		case 57:
		{
			int itemIndex = WeaponData.Instance().GetWeaponIndex(GamePlay.Instance().SelectInvenWeaponId);
			uint itemLevel = SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.WEAPON, WeaponData.Instance().Weapon[itemIndex].ItemID);
			float baseDamage = WeaponData.Instance().Weapon[itemIndex].UIDamage;
			// Damage grows linearly above level 1: UIDamage + UpDamage * (level - 1). UIDamage
			// 100, UpDamage 5 at level 3 gives 100 + 10 = 110. The float base is truncated to uint
			// before the sum.
			int upDamage = WeaponData.Instance().Weapon[itemIndex].UpDamage * ((int)itemLevel - 1);
			text = ((uint)baseDamage + (uint)upDamage).ToString();
			break;
		}
		case 58:
		{
			uint hp = 0U;
			// Armor HP is HP + UpHP * (level - 1), so 200 + 20 * 2 = 240 at level 3. When the
			// armor id is not found (index -1), the label shows 0.
			int itemIndex = InvenItemData.Instance().GetItemIndex(ItemData.INVEN_TYPE.ARMOR, GamePlay.Instance().SelectInvenArmorId);
			if (itemIndex != -1)
			{
				int baseHP = InvenItemData.Armor[itemIndex].HP;
				uint itemLevel = SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.ARMOR, InvenItemData.Armor[itemIndex].ItemID);
				int upHP = InvenItemData.Armor[itemIndex].UpHP * ((int)itemLevel - 1);
				hp = (uint)(baseHP + upHP);
			}
			text = hp.ToString();
			break;
		}
		case 59:
		{
			float speed = 0f;
			// Speed follows the same rule as type 58 with the float MoveSpeed and UpSpeed fields,
			// and also shows 0 when the armor is not found.
			int itemIndex = InvenItemData.Instance().GetItemIndex(ItemData.INVEN_TYPE.ARMOR, GamePlay.Instance().SelectInvenArmorId);
			if (itemIndex != -1)
			{
				float moveSpeed = InvenItemData.Armor[itemIndex].MoveSpeed;
				uint itemLevel = SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.ARMOR, InvenItemData.Armor[itemIndex].ItemID);
				float upSpeed = InvenItemData.Armor[itemIndex].UpSpeed * (int)(itemLevel - 1U);
				speed = moveSpeed + upSpeed;
			}
			text = speed.ToString();
			break;
		}
		case 60:
		{
			// A MissionTabItemIndex of -1 means no mission is selected and leaves the label empty.
			// Otherwise the index picks the TotalQuestList entry whose ID gives the title.
			int missionTabItemIndex = GamePlay.Instance().MissionTabItemIndex;
			if (missionTabItemIndex != -1)
			{
				uint questID = SingletonCShap<QuestData>.Instance.TotalQuestList[missionTabItemIndex].ID;
				text = SingletonCShap<QuestData>.Instance.GetQuestTitle(questID);
			}
			break;
		}
		case 61:
		{
			int missionTabItemIndex = GamePlay.Instance().MissionTabItemIndex;
			if (missionTabItemIndex != -1)
			{
				uint questID = SingletonCShap<QuestData>.Instance.TotalQuestList[missionTabItemIndex].ID;
				string questTitle = SingletonCShap<QuestData>.Instance.GetQuestTitle(questID);
			}
			break;
		}
		case 70:
			// Types 70 to 74 read the CharacterData row chosen by SelectMainCharType, whereas type
			// 9 uses MainCharType.
			text = CharacterData.Instance().Character[GamePlay.Instance().SelectMainCharType].NameKor;
			break;
		case 71:
			text = CharacterData.Instance().Character[GamePlay.Instance().SelectMainCharType].Desc;
			break;
		case 72:
			text = CharacterData.Instance().Character[GamePlay.Instance().SelectMainCharType].MaxHP.ToString();
			break;
		case 73:
			text = CharacterData.Instance().Character[GamePlay.Instance().SelectMainCharType].MoveSpeed.ToString();
			break;
		case 74:
			text = CharacterData.Instance().Character[GamePlay.Instance().SelectMainCharType].Attack.ToString();
			break;
		case 75:
			// Types 75 to 77 take already formatted strings from the GUI manager script.
			text = SceneManager.GetGUIManagerScript().GetOptionPlusHP();
			break;
		case 76:
			text = SceneManager.GetGUIManagerScript().GetOptionPlusMoveSpeed();
			break;
		case 77:
			text = SceneManager.GetGUIManagerScript().GetOptionPlusDamage();
			break;
		case 78:
		{
			// The invite count is followed by a unit literal.
			text = SingletonCShap<QuestData>.Instance.GetInviteCnt() + " 명";
			break;
		}
		}
		// The text is assigned on every frame, even when it is unchanged.
		this._label.text = text;
	}

	/// <summary>
	/// Selects which case of Update fills this label. Values without a case leave the label empty.
	/// </summary>
	public int LabelType;

	private UILabel _label;
}
