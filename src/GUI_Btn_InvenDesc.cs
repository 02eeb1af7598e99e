/*
 * Acts on the inventory item description popup. WidgetIndex picks close, equip, unequip or
 * upgrade, and GamePlay.SelectInventoryTab decides which kind of item is affected. Most equip and
 * unequip paths set invenItem.equipPosition and then send OnClickEquipItem or OnClickUnEquipItem,
 * so the position has to be set first. Weapon equipping has an offline path, taken when the
 * network manager is disabled, that writes slot indexes straight into GameNetwork's player data.
 */
using UnityEngine;

public class GUI_Btn_InvenDesc : GUIEntity {

    public int WidgetIndex;
    /// <summary>
    /// Receives the equip and unequip messages; every SendMessage path needs it assigned.
    /// </summary>
    public InvenItem invenItem;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnClick()
    {
        switch (WidgetIndex)
        {
            // Close
            case 0:
                // Closes both description popups, whichever one is open.
                lobbyHome.ClosePopup(Lobby_Home.POPUP.INVENTORY_WEAPON_DESC);
				lobbyHome.ClosePopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);
                break;

            // 장비하기
            case 1:
                // 대표무기에 선택한 무기 장착시킴
                UseSelectWeapon();
                lobbyHome.ClosePopup(Lobby_Home.POPUP.INVENTORY_WEAPON_DESC);				
                break;

            // 강화하기
            case 2:
                // info 팝업 닫고
				lobbyHome.ClosePopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);

                // 상점 탭 창을 열고
                lobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.STORE);

                // 무기 강화일 경우 무기강화 상세창이 자동으로 열림
                if (GamePlay.Instance().SelectInventoryTab == 0)
                {
                    // Only tabs 0 and 1 open an upgrade popup. Its ShopID is given the shop entry
                    // for the next upgrade of the selected weapon or armor id, and this step is
                    // skipped if the popup has no ShopID.
                    lobbyHome.ShowPopup(Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE);	//LobbyStoreWeaponDescPopup출력
                    ShopID shop = lobbyHome.GetPopup(Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE).GetComponent<ShopID>();
                    if (shop != null) shop.SetShopID(SingletonCShap<ShopData>.Instance.GetNextUpgradeWeapon(GamePlay.Instance().SelectInvenWeaponId));
                    
                }
                else if (GamePlay.Instance().SelectInventoryTab == 1)
                {

                    lobbyHome.ShowPopup(Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE);
                    ShopID shop = lobbyHome.GetPopup(Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE).GetComponent<ShopID>();
                    if (shop != null) shop.SetShopID(SingletonCShap<ShopData>.Instance.GetNextUpgradeArmor(GamePlay.Instance().SelectInvenArmorId));
                    
                }
                break;

            // 서브무기 장비하기
            case 3:
                UseSelectWeapon2();
                lobbyHome.ClosePopup(Lobby_Home.POPUP.INVENTORY_WEAPON_DESC);
                break;

            // 모자(방어구) 장비하기
            // 아이템 장비하기
            case 4:
				// Only the armor tab closes the popup here; jewel and vehicle equips leave it
				// open, and other tabs do nothing.
				if (GamePlay.Instance().SelectInventoryTab == 1)
				{
					UseSelectArmor();
					lobbyHome.ClosePopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);
				}
                else if (GamePlay.Instance().SelectInventoryTab == 2)
                {
                    UseSelectJewel();
                }
                else if (GamePlay.Instance().SelectInventoryTab == 3)
                {
                    UseSelectVehicle();
                }
                break;

            // 아이템 해제하기
            case 5:
				// Unequipping uses the same split by tab as equipping.
				if (GamePlay.Instance().SelectInventoryTab == 1)
				{
					ReleaseArmor();
					lobbyHome.ClosePopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);
				}
                else if (GamePlay.Instance().SelectInventoryTab == 2)
                {
                    ReleaseJewel();
                }
                else if (GamePlay.Instance().SelectInventoryTab == 3)
                {
                    ReleaseVehicle();
                }
                break;

			// 서브무기 장착 해제하기
			case 6:
				ReleaseSubWeapon();
				lobbyHome.ClosePopup(Lobby_Home.POPUP.INVENTORY_WEAPON_DESC);
				break;
        }
    }

    // 무기 장착
    void UseSelectWeapon()
    {
        // With the network enabled the item handles equipping through the message; otherwise the
        // slot index is written straight into the player's EquipWeaponIndex.
        if (SingletonEx<NetworkManager>.Instance.enabledNetwork == true)
        {
            invenItem.equipPosition = GameInven.EquipPosition.MainWeapon;
            invenItem.SendMessage("OnClickEquipItem");
        }
        else
        {
            // Saves the previous index. The lobby character's weapon is changed only when
            // SelectInvenWeaponId differs from it, and SetWeapon receives the new slot index with
            // 0.0f.
            int equipWeaponIndex = GameNetwork.Instance().Player.EquipWeaponIndex;
            GameNetwork.Instance().Player.EquipWeaponIndex = GamePlay.Instance().SelectInvenWeaponSlotIdx;
            if (GamePlay.Instance().SelectInvenWeaponId != equipWeaponIndex)
            {
				if (SceneManager.CharacterManager)
				{
					GameObject player = SceneManager.GetCharacterManagerScript().GetLobbyMainChar();
					if (player)
					{
                        GameNetwork.Instance().Player.EquipWeaponIndex = GamePlay.Instance().SelectInvenWeaponSlotIdx;

						if( player.GetComponent<Character>().SetWeapon( GameNetwork.Instance().Player.EquipWeaponIndex, 0.0f ) == false )
						{
							print("GUI_Btn_InvenWeaponSelect - OnClick() - 무기 교체 실패");
						}
					}
				}
            }
        }
    }

    // 보조무기를 장비
    void UseSelectWeapon2()
    {
        if( SingletonEx<NetworkManager>.Instance.enabledNetwork == true)
        {
            invenItem.equipPosition = GameInven.EquipPosition.SubWeapon;
            invenItem.SendMessage("OnClickEquipItem");
        }
        else
        {
            // Offline, EquipSubWeaponIndex ends up equal to the selected slot whatever the
            // comparison below gives.
            GameNetwork.Instance().Player.EquipSubWeaponIndex = GamePlay.Instance().SelectInvenWeaponSlotIdx;
            if (GamePlay.Instance().SelectInvenWeaponId != GameNetwork.Instance().Player.EquipSubWeaponIndex)
            {
                GameNetwork.Instance().Player.EquipSubWeaponIndex = GamePlay.Instance().SelectInvenWeaponSlotIdx;
            }
        }
    }

    /// <summary>
    /// Armor is equipped in the Costume position.
    /// </summary>
    void UseSelectArmor()
    {
        invenItem.equipPosition = GameInven.EquipPosition.Costume;
        invenItem.SendMessage("OnClickEquipItem");
    }

	/// <summary>
	/// The release methods mirror the equip methods: same position, but they send
	/// OnClickUnEquipItem.
	/// </summary>
	void ReleaseSubWeapon()
	{
		invenItem.equipPosition = GameInven.EquipPosition.SubWeapon;
		invenItem.SendMessage("OnClickUnEquipItem");
	}

	void ReleaseArmor()
	{
		invenItem.equipPosition = GameInven.EquipPosition.Costume;
		invenItem.SendMessage("OnClickUnEquipItem");
	}

    void UseSelectJewel()
    {
		invenItem.equipPosition = GameInven.EquipPosition.Jewelry;
		invenItem.SendMessage("OnClickEquipItem");
    }

    void ReleaseJewel()
    {
		invenItem.equipPosition = GameInven.EquipPosition.Jewelry;
		invenItem.SendMessage("OnClickUnEquipItem");
    }

    void UseSelectVehicle()
    {
		invenItem.equipPosition = GameInven.EquipPosition.Vehicle;
		invenItem.SendMessage("OnClickEquipItem");
    }

    void ReleaseVehicle()
    {
		invenItem.equipPosition = GameInven.EquipPosition.Vehicle;
		invenItem.SendMessage("OnClickUnEquipItem");
    }
}
