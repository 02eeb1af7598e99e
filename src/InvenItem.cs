/*
 * Binds one inventory slot (a tab and a position in GameInven) to a set of optional widgets, and
 * the same component is reused on description popups, which receive the slot through SetInvenPos
 * when a slot is clicked. Start locates the lobby screen and the matching description popup and
 * grid from the slot's tab. Click handlers then select, sell, level up, equip or unequip the slot
 * through GameInven requests. The network responses copy the result into GamePlay and player
 * state, rebuild lobby characters or grids, and close popups. A per-item PlayerPrefs value tracks
 * whether the new-item marker has been seen.
 */
using UnityEngine;
using ClientCommon;
using System;

public class InvenItem : MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelGrade;
    public UILabel labelGradeWithName;
    public UILabel labelLevel;
    public UISprite spriteItem;
    public UISprite spriteUsed;
    public UISprite spriteNewIcon;
    public GroupEnableImage imageGrade;
    /// <summary>
    /// Slot this component equips into and unequips from; set in the inspector and also used to
    /// filter equip responses.
    /// </summary>
    public GameInven.EquipPosition equipPosition;
    /// <summary>
    /// Picks which sprite variant ItemData returns for the item image.
    /// </summary>
    public ItemData.IMAGE_TYPE imageType;

    /// <summary>
    /// Static, so the first instance that finds a Lobby_Home on its UIRoot fills it for every
    /// InvenItem.
    /// </summary>
    private static Lobby_Home lobbyHome;
    private GameObject panelGrid;
    /// <summary>
    /// The description popup's own InvenItem; OnClickSelectItem hands it the clicked slot.
    /// </summary>
    private InvenItem panelDesc;

    /// <summary>
    /// Set only by SetInvenPos; until then it holds the enum's zero value.
    /// </summary>
    private ItemData.INVEN_TYPE invenTab;
    /// <summary>
    /// Index within the tab, passed unchanged to every GameInven query.
    /// </summary>
    private int invenPos;

	// Use this for initialization
    void Start()
    {
        // Only the first instance searches; later ones reuse the cached screen.
        if (lobbyHome == null)
        {
            UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
            if (uiRoot != null)
            {
                lobbyHome = uiRoot.gameObject.GetComponent<Lobby_Home>();
            }
        }
    

        // Chosen by invenTab, so SetInvenPos must run before Start for the right popup to be
        // found; armor, vehicle and jewel share the armor popup.
        if (panelDesc == null)
        {
            switch (invenTab)
            {
                case ItemData.INVEN_TYPE.MERCENARY:
                    panelDesc = lobbyHome.GetPopup(Lobby_Home.POPUP.MERCENARY_DESC).GetComponent<InvenItem>();
                    break;
                case ItemData.INVEN_TYPE.WEAPON:
                    {
                        panelDesc = lobbyHome.GetPopup(Lobby_Home.POPUP.INVENTORY_WEAPON_DESC).GetComponent<InvenItem>();
                        break;
                    }
                case ItemData.INVEN_TYPE.ARMOR:
                case ItemData.INVEN_TYPE.VEHICLE:
                case ItemData.INVEN_TYPE.JEWEL:
                    {
                        panelDesc = lobbyHome.GetPopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC).GetComponent<InvenItem>();
                        break;
                    }
            }
        }



    // Mercenaries use their own grid; all equipment tabs share the weapon inventory grid.
    if (panelGrid == null)
        {
            switch (invenTab)
            {
                case ItemData.INVEN_TYPE.MERCENARY:
                    panelGrid = lobbyHome.GetGrid(Lobby_Home.GRID.MERC);
                    break;
                case ItemData.INVEN_TYPE.WEAPON:
                case ItemData.INVEN_TYPE.ARMOR:
                case ItemData.INVEN_TYPE.VEHICLE:
                case ItemData.INVEN_TYPE.JEWEL:
                    {
                        panelGrid = lobbyHome.GetGrid(Lobby_Home.GRID.INVEN_WEAPON);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Refreshes every assigned widget from GameInven for this slot and skips unassigned ones, so
    /// the same method serves grid cells and description popups.
    /// </summary>
    public void SetInvenPos(ItemData.INVEN_TYPE tab, int pos)
    {
        invenTab = tab;
        invenPos = pos;

        if (labelName != null)
            labelName.text = SingletonCShap<GameInven>.Instance.GetItemName(invenTab, invenPos);


        if (labelGrade != null)
            labelGrade.text = SingletonCShap<GameInven>.Instance.GetItemGrade(invenTab, invenPos).ToString();

        // Only the mercenary tab has a combined grade-and-name format; other tabs log an error and
        // leave the label unchanged.
        if (labelGradeWithName != null)
        {
            switch (invenTab)
            {
                case ItemData.INVEN_TYPE.MERCENARY:
                    labelGradeWithName.text = String.Format(
                        "[{0}성] {1}", 
                        SingletonCShap<GameInven>.Instance.GetItemGrade(invenTab, invenPos).ToString(), 
                        SingletonCShap<GameInven>.Instance.GetItemName(invenTab, invenPos));
                    break;
                default:
                    Debug.LogError("undefined format label grade with name");
                    break;
            }
        }

        if (spriteItem != null)
        {
            spriteItem.spriteName = SingletonCShap<ItemData>.Instance.GetItemSpriteName(imageType, SingletonCShap<GameInven>.Instance.GetItemID(invenTab, invenPos));
            // An empty sprite name is left at its current size.
            if (!string.IsNullOrEmpty(spriteItem.spriteName))
                spriteItem.MakePixelPerfect();
        }

        if (spriteUsed != null)
            spriteUsed.gameObject.SetActive(SingletonCShap<GameInven>.Instance.IsEquipItem(invenTab, invenPos));

        if (imageGrade != null)
            imageGrade.SetEnableImage(SingletonCShap<GameInven>.Instance.GetItemGrade(invenTab, invenPos));

        // Tabs other than weapon and armor leave hasNextUpgrade false and always show "MAX".
        if (labelLevel != null)
        {
            bool hasNextUpgrade = false;
            switch (invenTab)
            {
                case ItemData.INVEN_TYPE.WEAPON:
                    hasNextUpgrade = SingletonCShap<ShopData>.Instance.IsExistsNextUpgradeWeapon(SingletonCShap<GameInven>.Instance.GetItemID(invenTab, invenPos));
                    break;
                case ItemData.INVEN_TYPE.ARMOR:
                    hasNextUpgrade = SingletonCShap<ShopData>.Instance.IsExistsNextUpgradeArmor(SingletonCShap<GameInven>.Instance.GetItemID(invenTab, invenPos));
                    break;
            }

            // Upgradable items show the current level on a yellow label; otherwise the label shows
            // MAX in red.
            if (hasNextUpgrade)
            {
                labelLevel.text = string.Format("UP. {0}", SingletonCShap<GameInven>.Instance.GetItemLevel(invenTab, invenPos));
                labelLevel.color = new Color(1.0f, 0.95f, 0f);
            }
            else
            {
                labelLevel.text = "MAX";
                labelLevel.color = new Color(1.0f, 0.2f, 0f);
            }
        }

        // Items matching either of these fixed values skip the new-item marker entirely.
        if (SingletonCShap<GameInven>.Instance.GetItemID(invenTab, invenPos).ToString().Equals("30101"))
			return;
		if(SingletonCShap<GameInven>.Instance.GetItemIdx(invenTab, invenPos).ToString().Equals("6004677181060744192"))
			return;
		if (spriteNewIcon != null)
		{
			// The PlayerPrefs key is the item's idx as text, and 2 means seen. A missing key (read
			// as 0) or 1 marks the item as new: the code stores 1 and shows the icon.
			if(PlayerPrefs.GetInt(SingletonCShap<GameInven>.Instance.GetItemIdx(invenTab, invenPos).ToString()) != 2)
			{
				PlayerPrefs.SetInt(SingletonCShap<GameInven>.Instance.GetItemIdx(invenTab, invenPos).ToString(), 1);
				spriteNewIcon.gameObject.SetActive(true);
			}
		}
    }

    /// <summary>
    /// Stores the slot in GamePlay selection fields, opens the tab's description popup, and marks
    /// the item as seen (value 2) while hiding its new icon. It then fills the popup through
    /// panelDesc.
    /// </summary>
    private void OnClickSelectItem()
    {
        switch (invenTab)
        {
            case ItemData.INVEN_TYPE.MERCENARY:
                GamePlay.Instance().SelectMercenarySlotIndex = invenPos;

                lobbyHome.GetComponent<Lobby_Home >().ShowPopup(Lobby_Home.POPUP.MERCENARY_DESC);
				if (spriteNewIcon != null)
				{
					PlayerPrefs.SetInt(SingletonCShap<GameInven>.Instance.GetItemIdx(invenTab, invenPos).ToString(), 2);
					spriteNewIcon.gameObject.SetActive(false);
				}
                break;
            case ItemData.INVEN_TYPE.WEAPON:
                GamePlay.Instance().SelectInvenWeaponSlotIdx = invenPos;
                GamePlay.Instance().SelectInvenWeaponId = SingletonCShap<GameInven>.Instance.GetItemID(invenTab, invenPos);

                GamePlay.Instance().EquipWeaponClickIdx = -1;

                lobbyHome.GetComponent<Lobby_Home>().ShowPopup(Lobby_Home.POPUP.INVENTORY_WEAPON_DESC);
				if (spriteNewIcon != null)
				{
						PlayerPrefs.SetInt(SingletonCShap<GameInven>.Instance.GetItemIdx(invenTab, invenPos).ToString(), 2);
						spriteNewIcon.gameObject.SetActive(false);
				}
                break;
            case ItemData.INVEN_TYPE.ARMOR:
                GamePlay.Instance().SelectInvenArmorSlotIdx = invenPos;
                // ResponseEquipItem reads SelectInvenArmorId later, so a slot must be selected
                // here before its armor is equipped.
                GamePlay.Instance().SelectInvenArmorId = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.ARMOR, invenPos);

                lobbyHome.GetComponent<Lobby_Home>().ShowPopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);
				// Unlike the other tabs, the armor case stores the seen value even when there is
				// no new-icon widget.
				PlayerPrefs.SetInt (SingletonCShap<GameInven>.Instance.GetItemIdx (invenTab, invenPos).ToString (), 2);
				if (spriteNewIcon != null)
					spriteNewIcon.gameObject.SetActive (false);
                break;
            case ItemData.INVEN_TYPE.JEWEL:
                GamePlay.Instance().SelectInvenJewelSlotIndex = invenPos;
                // Jewels and vehicles store the item type, not the id.
                GamePlay.Instance().SelectInvenJewelIndex = InvenItemData.Instance().GetItemType(SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.JEWEL, invenPos));

                lobbyHome.GetComponent<Lobby_Home>().ShowPopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);
				if (spriteNewIcon != null)
				{
					PlayerPrefs.SetInt(SingletonCShap<GameInven>.Instance.GetItemIdx(invenTab, invenPos).ToString(), 2);
					spriteNewIcon.gameObject.SetActive(false);
				}
                break;
            case ItemData.INVEN_TYPE.VEHICLE:
                GamePlay.Instance().SelectInvenVehicleSlotIndex = invenPos;
                GamePlay.Instance().SelectInvenVehicleIndex = InvenItemData.Instance().GetItemType(SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.VEHICLE, invenPos));

                lobbyHome.GetComponent<Lobby_Home>().ShowPopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);
				if (spriteNewIcon != null)
				{
					PlayerPrefs.SetInt(SingletonCShap<GameInven>.Instance.GetItemIdx(invenTab, invenPos).ToString(), 2);
					spriteNewIcon.gameObject.SetActive(false);
				}
                break;
        }

        // Null when Start has not run yet or when the popup holds no InvenItem.
        if (panelDesc != null)
        {
            panelDesc.SetInvenPos(invenTab, invenPos);
        }
    }

    /// <summary>
    /// Asks for confirmation, showing the item's name and sell price; only OK triggers SellItem,
    /// and no cancel handler is given.
    /// </summary>
    private void OnClickSellItem()
    {
        uint itemID = SingletonCShap<GameInven>.Instance.GetItemID(invenTab, invenPos);
        SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(
            string.Format(SingletonCShap<MessageData>.Instance.GetMessage(80001), SingletonCShap<ItemData>.Instance.GetItemName(itemID), SingletonCShap<ItemData>.Instance.GetItemSellPrice(itemID)),
            SellItem, null);
    }

    private void SellItem()
    {
        // ResponseSellItem handles the result; no failure callback is passed.
        SingletonCShap<GameInven>.Instance.SellItem(ResponseSellItem, null, invenTab, invenPos);
    }

    /// <summary>
    /// The three upgrade handlers differ only in the message id passed to GUI_PopupMercenary, which
    /// must sit on this same GameObject.
    /// </summary>
    private void UpgradeItem1()
    {
        gameObject.GetComponent<GUI_PopupMercenary>().OnClickBtnLevelup(invenTab, invenPos, 60028);
    }

    private void UpgradeItem5()
    {
        gameObject.GetComponent<GUI_PopupMercenary>().OnClickBtnLevelup(invenTab, invenPos, 60029);
    }

    private void UpgradeItem9()
    {
        gameObject.GetComponent<GUI_PopupMercenary>().OnClickBtnLevelup(invenTab, invenPos, 60030);
    }

    private void OnClickEquipItem()
    {
        // Equip is requested only for an unequipped slot, into the inspector-set equipPosition.
        if (SingletonCShap<GameInven>.Instance.IsEquipItem(invenTab, invenPos) == false)
        {
            SingletonCShap<GameInven>.Instance.EquipItem(ResponseEquipItem, null, invenTab, invenPos, equipPosition);
        }

    }

    private void OnClickUnEquipItem()
    {
        // Mirror of OnClickEquipItem: only an equipped slot sends an unequip request.
        if (SingletonCShap<GameInven>.Instance.IsEquipItem(invenTab, invenPos) == true)
        {
            SingletonCShap<GameInven>.Instance.UnEquipItem(ResponseUnEquipItem, null, invenTab, invenPos);
        }
    }

    #region Network Response

    /// <summary>
    /// Mercenary sales reset the selection to -1 and rebuild the mercenary grid list; every tab
    /// then closes the popup.
    /// </summary>
    private NetCallback ResponseSellItem(params object[] args)
    {
        switch (invenTab)
        {
            case ItemData.INVEN_TYPE.MERCENARY:
                GamePlay.Instance().SelectMercenarySlotIndex = -1;
                lobbyHome.GetGrid(Lobby_Home.GRID.MERC).GetComponent<GUI_Grid_LobbyMercenary>().InitMercenaryList(); 
                break;
        }

        lobbyHome.ClosePopup();
        return ResponseEquipItem;
    }

    private NetCallback ResponseEquipItem(params object[] args)
    {
        // Expects the equip position as the first argument; without it, nothing changes.
        if (ParamsUtil.checkParams(args, 1))
        {

            GameInven.EquipPosition equip = ParamsUtil <GameInven.EquipPosition>.GetValue(args[0]);

            // This component ignores responses for other positions.
            if (equip == equipPosition)
            {
                switch (invenTab)
                {
                    case ItemData.INVEN_TYPE.MERCENARY:
                        {
                            // Mercenary1 maps to sub slot 0; any other position maps to 1.
                            int nSlotIndex = equipPosition == GameInven.EquipPosition.Mercenary1 ? 0 : 1;
                            // Copies the type, grade, level and name of the newly equipped
                            // mercenary into the lobby sub-character slot, then records its type
                            // as the last selected.
                            GamePlay.Instance().SubChar[nSlotIndex].CharType = CharacterData.Instance().GetCharType(SingletonCShap<GameInven>.Instance.GetEquipItemID(equipPosition));
                            GamePlay.Instance().SubChar[nSlotIndex].Grade = SingletonCShap<GameInven>.Instance.GetEquipItemGrade(equipPosition);
                            GamePlay.Instance().SubChar[nSlotIndex].Level = SingletonCShap<GameInven>.Instance.GetEquipItemLevel(equipPosition);
                            GamePlay.Instance().SubChar[nSlotIndex].Name = SingletonCShap<GameInven>.Instance.GetItemName(equipPosition);
                            GamePlay.Instance().LastSelectedCharType = GamePlay.Instance().SubChar[nSlotIndex].CharType;

                            // Lobby characters are rebuilt only when a character manager exists;
                            // the select sound and the popup close happen regardless.
                            if (SceneManager.CharacterManager)
                            {
                                SceneManager.GetCharacterManagerScript().InitLobby();
                            }
                        
                            SceneManager.GetSoundManagerScript().OnLobbyCharSelect(GamePlay.Instance().SubChar[nSlotIndex].CharType, transform);

                            lobbyHome.ClosePopup();
                        }
                        break;
                    case ItemData.INVEN_TYPE.WEAPON:
                        {
                            if (equipPosition == GameInven.EquipPosition.MainWeapon)
                            {
                                // Main weapon: records the weapon type and swaps it on the lobby
                                // main character; a failed swap is only printed.
                                GameNetwork.Instance().Player.EquipWeaponIndex = SingletonCShap<GameInven>.Instance.GetMainWeaponType();

                                if (SceneManager.CharacterManager)
                                {
                                    GameObject goMainCharacter = SceneManager.GetCharacterManagerScript().GetLobbyMainChar();
                                    if (goMainCharacter)
                                    {
                                        if (!goMainCharacter.GetComponent<Character>().SetWeapon(GameNetwork.Instance().Player.EquipWeaponIndex, 0f))
                                        {
                                            print("GUI_Btn_InvenWeaponSelect - OnClick() - 무기 교체 실패");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Any position other than MainWeapon is treated as the sub weapon.
                                GameNetwork.Instance().Player.EquipSubWeaponIndex = SingletonCShap<GameInven>.Instance.GetSubWeaponType();
                            }
                        }
                        break;
                    case ItemData.INVEN_TYPE.ARMOR:
                        {
                            // Uses the armor id stored by OnClickSelectItem, not the response
                            // arguments.
                            GameNetwork.Instance().Player.EquipArmorIndex = InvenItemData.Instance().GetItemType(GamePlay.Instance().SelectInvenArmorId);

                            if (SceneManager.CharacterManager)
                            {
                                SceneManager.GetCharacterManagerScript().ChangeArmor(GameNetwork.Instance().Player.EquipArmorIndex);
                            }
                        }
                        break;
                    case ItemData.INVEN_TYPE.JEWEL:
                        {
                            // Jewel and vehicle copy the type index chosen in OnClickSelectItem.
                            GameNetwork.Instance().Player.EquipJewelIndex = GamePlay.Instance().SelectInvenJewelIndex;
                        }
                        break;
                    case ItemData.INVEN_TYPE.VEHICLE:
                        {
                            GameNetwork.Instance().Player.EquipVehicleIndex = GamePlay.Instance().SelectInvenVehicleIndex;
                        }
                        break;
                }
            }
        }

        return ResponseEquipItem;
    }

    /// <summary>
    /// Clears local state for the unequipped position, then calls GameInven.UnEquip. Positions not
    /// listed, MainWeapon among them, return early without touching anything.
    /// </summary>
    private NetCallback ResponseUnEquipItem(params object[] args)
    {
        switch (equipPosition)
        {
            case GameInven.EquipPosition.Mercenary1:
            case GameInven.EquipPosition.Mercenary2:
                {
                    // Mercenary: cancels the character in the lobby and destroys its sub-character
                    // model (slot 0 for Mercenary1, 1 otherwise). It then writes -1 as the empty
                    // character type.
                    int charType = CharacterData.Instance().GetCharType(SingletonCShap<GameInven>.Instance.GetItemID(invenTab, invenPos));

                    lobbyHome.CancelMercenaryByPopup(charType);

                    if (SceneManager.CharacterManager)
                    {
                        SceneManager.GetCharacterManagerScript().DestroyLobbySubChar(equipPosition == GameInven.EquipPosition.Mercenary1 ? 0 : 1);
                    }

                    GamePlay.Instance().SubChar[equipPosition == GameInven.EquipPosition.Mercenary1 ? 0 : 1].CharType = -1;

                    if (spriteUsed != null)
                        spriteUsed.gameObject.SetActive(SingletonCShap<GameInven>.Instance.IsEquipItem(invenTab, invenPos));

                    lobbyHome.ClosePopup();
                }
                break;
            case GameInven.EquipPosition.Costume:
                {
                    // Costume: sets the selected armor id to 0 and the equipped armor index to -1,
                    // then asks the character manager to change armor to the type looked up for id
                    // 0.
                    GamePlay.Instance().SelectInvenArmorId = 0;
                    GameNetwork.Instance().Player.EquipArmorIndex = -1;

                    if (SceneManager.CharacterManager)
                    {
                        SceneManager.GetCharacterManagerScript().ChangeArmor(InvenItemData.Instance().GetItemType(GamePlay.Instance().SelectInvenArmorId));
                    }
                }
                break;
            case GameInven.EquipPosition.SubWeapon:
                // -1 is the empty value for the sub weapon, jewel and vehicle indices; jewel and
                // vehicle also clear their GamePlay selection so both values stay equal.
                GameNetwork.Instance().Player.EquipSubWeaponIndex = -1;
                break;
            case GameInven.EquipPosition.Jewelry:
                GamePlay.Instance().SelectInvenJewelIndex = -1;
                GameNetwork.Instance().Player.EquipJewelIndex = GamePlay.Instance().SelectInvenJewelIndex;
                break;
            case GameInven.EquipPosition.Vehicle:
                GamePlay.Instance().SelectInvenVehicleIndex = -1;
                GameNetwork.Instance().Player.EquipVehicleIndex = GamePlay.Instance().SelectInvenVehicleIndex;
              break;
            default:
              return ResponseUnEquipItem;
        }

        // Reached only for listed positions, after the local state above has been cleared.
        SingletonCShap<GameInven>.Instance.UnEquip(equipPosition);

        return ResponseUnEquipItem;
    }

    #endregion
}
