/*
 * A lobby button whose inspector-set SceneType selects what a click does: load a scene, switch a
 * Lobby_Home tab or open a popup. Start finds that Lobby_Home on the nearest UIRoot. Each frame,
 * Update swaps the normal and selected sprites by comparing SceneType with the current tab.
 * Several cases first write selections into GamePlay (weapon, armor, slot, shop focus) and then
 * open the panel that shows them.
 */
using UnityEngine;


public class GUI_Btn_ChangeScene : MonoBehaviour
{
	public GameObject NormalSprite;
	public GameObject SelectedSprite;
	
	/// <summary>
	/// Set only in Start. Update and most click cases use it, so the UIRoot above must carry a
	/// Lobby_Home.
	/// </summary>
	private Lobby_Home scLobbyHome;
	
	/// <summary>
	/// The default of -1 matches no OnClick case, so such a button does nothing when clicked.
	/// </summary>
	public int SceneType = -1;
	
	void AWake ()
	{
		
	}
	
	void Start ()
	{		
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);  
		
		if (root != null)
		{
			scLobbyHome = root.gameObject.GetComponent<Lobby_Home>();
		}
	}

	void Update ()
	{
		// Adds 3 to the tab's enum value for comparison with SceneType. For example, a tab with
		// value 4 highlights the button whose SceneType is 7.
		int panelType = (int)scLobbyHome.CurrentTabPanel + 3;
		
		if(NormalSprite!=null)
		{
			if (SceneType == panelType)
				NormalSprite.SetActive(false);
			else
				NormalSprite.SetActive(true);			
		}
		
		if(SelectedSprite!=null)
		{
			if (SceneType == panelType)
				SelectedSprite.SetActive(true);
			else
				SelectedSprite.SetActive(false);			
		}		
	}
	
	/// <summary>
	/// Network callback that loads the scene named by GameOption.LoadSceneName. It returns a fresh
	/// delegate to itself.
	/// </summary>
	NetCallback ResponsenGameStart(params object[] args)
	{
		Application.LoadLevel(GameOption.LoadSceneName);
		return new NetCallback(ResponsenGameStart);
	}
	
	void OnClick()
	{		
		switch (SceneType)
		{
		case 0:
			Application.LoadLevel("Lobby_GameTitleScene");
			break;
		case 1:
			Application.LoadLevel("Lobby_CharacterSelect");
			break;
		case 2:
			// An XBUTTON reached through the store restores the weapon and armor picks from
			// current equipment and goes back to the store. BEFORE clears ThroughStore and returns
			// to READY.
			if(this.gameObject.tag == "XBUTTON" && SceneManager.ThroughStore == true)
			{
				// Uses the main weapon's ID if one is equipped, otherwise the sub weapon's. The
				// armor pick changes only when a costume is equipped; otherwise the previous
				// SelectInvenArmorId stays.
				GamePlay.Instance().SelectInvenWeaponId = SingletonCShap<GameInven>.Instance.IsExistsEquipItem( GameInven.EquipPosition.MainWeapon ) ? 
					SingletonCShap<GameInven>.Instance.GetEquipItemID( GameInven.EquipPosition.MainWeapon) : 
						SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.SubWeapon);
				if( SingletonCShap<GameInven>.Instance.IsExistsEquipItem( GameInven.EquipPosition.Costume ) )
					GamePlay.Instance().SelectInvenArmorId =  SingletonCShap<GameInven>.Instance.GetEquipItemID( GameInven.EquipPosition.Costume);
				scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.STORE);
			}
			else if(this.gameObject.tag == "BEFORE")
			{
					SceneManager.ThroughStore = false;
					scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.READY);
			}
			else
				scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.READY);
			break;
		case 3:
			scLobbyHome.ShowPopup(Lobby_Home.POPUP.SELECT_GAMEMODE);
			break;
		case 4:
			Application.LoadLevel(GameOption.LoadSceneName);
			break;
		case 5:
			// Marks the store as entered this way, which case 2 checks later.
			SceneManager.ThroughStore = true;
			GamePlay.Instance().SelectInvenWeaponId = SingletonCShap<GameInven>.Instance.IsExistsEquipItem( GameInven.EquipPosition.MainWeapon ) ? 
				SingletonCShap<GameInven>.Instance.GetEquipItemID( GameInven.EquipPosition.MainWeapon) : 
					SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.SubWeapon);
			if( SingletonCShap<GameInven>.Instance.IsExistsEquipItem( GameInven.EquipPosition.Costume ) )
				GamePlay.Instance().SelectInvenArmorId =  SingletonCShap<GameInven>.Instance.GetEquipItemID( GameInven.EquipPosition.Costume);

			scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.STORE);
			break;
		case 6:
			scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.CHARACTER);
			break;
		case 7:
			scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.INVENTORY);
			break;
		case 8:
			scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.MERCENARY);
			break;
		case 9:
			scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.POST);
			break;
		case 10:
			scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.MISSION);
			break;
		case 11:
			scLobbyHome.ShowPopup(Lobby_Home.POPUP.OPTION);
			break;
		case 12:		// Slot (Main)
			GamePlay.Instance().EquipWeaponClickIdx = 0;
			
			scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.INVENTORY);
			// Tests the tab after ChangeTabPanel, so the popup opens only if the switch happened
			// and a main weapon is equipped (-1 means none).
			if( scLobbyHome.CurrentTabPanel == Lobby_Home.PANEL_TAB.INVENTORY && GameNetwork.Instance().Player.EquipWeaponIndex != -1 ) 
			{
				GameObject goTabPanel = scLobbyHome.TabPanelList[(int)Lobby_Home.PANEL_TAB.INVENTORY];
				if( goTabPanel != null )
				{
					goTabPanel.GetComponent<GUI_Panel_Inventory>().goItemTab.GetComponent<GUI_Panel_Item_Tab>().OnClickInvenTab_Weapon();
					scLobbyHome.ShowPopup( Lobby_Home.POPUP.INVENTORY_WEAPON_DESC  );
					// The same slot index goes into GamePlay, is used to read the weapon ID and is
					// handed to the popup, so all three agree.
					int idx = SingletonCShap<GameInven>.Instance.GetEquipItemPos(GameInven.EquipPosition.MainWeapon);
					GamePlay.Instance().SelectInvenWeaponSlotIdx = idx;
					GamePlay.Instance().SelectInvenWeaponId = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.WEAPON, idx);
					scLobbyHome.GetPopup( Lobby_Home.POPUP.INVENTORY_WEAPON_DESC ).GetComponent<InvenItem>().SetInvenPos( ItemData.INVEN_TYPE.WEAPON, idx );
				}
			}
			
			break;
		case 13:		// Slot (Sub)
			GamePlay.Instance().EquipWeaponClickIdx = 1;

			scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.INVENTORY);
			if( scLobbyHome.CurrentTabPanel == Lobby_Home.PANEL_TAB.INVENTORY && GameNetwork.Instance().Player.EquipSubWeaponIndex != -1 )
			{
				GameObject goTabPanel = scLobbyHome.TabPanelList[(int)Lobby_Home.PANEL_TAB.INVENTORY];
				if( goTabPanel != null )
				{
					goTabPanel.GetComponent<GUI_Panel_Inventory>().goItemTab.GetComponent<GUI_Panel_Item_Tab>().OnClickInvenTab_Weapon();
					scLobbyHome.ShowPopup( Lobby_Home.POPUP.INVENTORY_WEAPON_DESC  );
					scLobbyHome.GetPopup( Lobby_Home.POPUP.INVENTORY_WEAPON_DESC ).GetComponent<InvenItem>().SetInvenPos( ItemData.INVEN_TYPE.WEAPON, GamePlay.Instance().SelectInvenWeaponSlotIdx);
					// Replaces the slot set just above with the sub weapon's slot. The SetInvenPos
					// call that follows decides what the popup finally shows.
					int idx = SingletonCShap<GameInven>.Instance.GetEquipItemPos(GameInven.EquipPosition.SubWeapon);
					GamePlay.Instance().SelectInvenWeaponSlotIdx = idx;
					GamePlay.Instance().SelectInvenWeaponId = SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.WEAPON, idx);
					
					scLobbyHome.GetPopup( Lobby_Home.POPUP.INVENTORY_WEAPON_DESC ).GetComponent<InvenItem>().SetInvenPos( ItemData.INVEN_TYPE.WEAPON, idx );
				}
			}
			break;
		case 14:		// Inventory Tab
			// Cases 14 to 17 map to inventory tabs 0 to 3; for example, 16 selects tab 2.
			GamePlay.Instance().SelectInventoryTab = SceneType - 14;
			break;
		case 15:		// Inventory Tab
			GamePlay.Instance().SelectInventoryTab = SceneType - 14;
			break;
		case 16:		// Inventory Tab
			GamePlay.Instance().SelectInventoryTab = SceneType - 14;
			break;
		case 17:		// Inventory Tab
			GamePlay.Instance().SelectInventoryTab = SceneType - 14;
			break;
		case 18:
			scLobbyHome.ShowPopup(Lobby_Home.POPUP.GAMEMODE_STORY);
			break;
		case 19:		// Tab userinfo click
			// Opens the character tab only when no popup is open and the current tab is neither
			// POST nor MISSION.
			if( scLobbyHome.CurrentPopup == Lobby_Home.POPUP.NONE && scLobbyHome.CurrentTabPanel != Lobby_Home.PANEL_TAB.POST && scLobbyHome.CurrentTabPanel != Lobby_Home.PANEL_TAB.MISSION )
            		scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.CHARACTER); 
			break;
		case 20:		// ShopItem1
			// The three shop buttons focus shop list entries 2, 3 and 5.
			ShowItemPopup(2);
			break;
		case 21:		// ShopItem2
			ShowItemPopup(3);
			break;
		case 22:		// ShopItem3
			ShowItemPopup(5);
			break;
		case 23:		// InviteFriend
			// Guest logins get alert message 90037 instead. Other accounts have the mail tab
			// preset to InviteFriends before POST opens.
			if( GameUsers.Instance().GuestLogin ) 
				SingletonEx<NoticeManager>.Instance.ShowAlert( SingletonCShap<MessageData>.Instance.GetMessage(90037), null );
			else {
				scLobbyHome.TabPanelList[(int)Lobby_Home.PANEL_TAB.POST].GetComponent<MailTab>().selectedTab = MailTab.MailTabType.InviteFriends;
				scLobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.POST);
			}
			break;
		case 24:
			scLobbyHome.ShowPopup(Lobby_Home.POPUP.STORE_WEAPON);
			break;
		case 25:
			scLobbyHome.ShowPopup(Lobby_Home.POPUP.STORE_MERCENARY);
			break;
		case 26:
			scLobbyHome.ShowPopup(Lobby_Home.POPUP.STORE_ARMOR);
			break;
		case 27:
			scLobbyHome.ShowPopup(Lobby_Home.POPUP.MERCENARY_COMPOSE);
			break;
			
		}
	}

	/// <summary>
	/// Stores the focus index, opens STORE_DESC, moves the popup to world x -0.6 while keeping its
	/// y and z, and passes it the shopID of ShopData.Item at that index, so idx must lie within
	/// Item.
	/// </summary>
	void ShowItemPopup(int idx)
	{
		GamePlay.Instance().ShopListFocusIndex = idx;
		scLobbyHome.ShowPopup( Lobby_Home.POPUP.STORE_DESC );
		GameObject popup = scLobbyHome.GetPopup( Lobby_Home.POPUP.STORE_DESC );
		popup.transform.position = new Vector3(-0.6f,popup.transform.position.y,popup.transform.position.z);
		popup.GetComponent<GUI_Panel_Store_Item>().ShowBackPanel(true);
		uint shopID = SingletonCShap<ShopData>.Instance.Item[GamePlay.Instance().ShopListFocusIndex].shopID;
		popup.GetComponent<ShopID>().SetShopID(shopID);
	}
  
	void OnGameStartButton()
	{
		Invoke(GameOption.LoadSceneName, 1f);
	}
	
	void LoadScene()
	{
		// Asks NetworkManager to start a game. Its response, ResponsenGameStart, loads the scene.
		SingletonEx<NetworkManager>.Instance.GameStart(new NetCallback(ResponsenGameStart), null); 
	}
}
