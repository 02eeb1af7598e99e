/*
 * Runs the lobby screen's interface. It keeps one tab panel and at most one tracked popup active,
 * and shows or hides the lobby's 3D characters to match. Start sizes the UIRoot for the screen
 * ratio and calls InitLobbyHome, which reopens the tab and popup recorded in GamePlay. Start then
 * runs the chain of notice popups, and Update later raises the login event and the tutorial
 * prompt. Other UI scripts call ChangeTabPanel, ShowPopup and ClosePopup; full-screen popups hide
 * every tab, and closing them goes back through ChangeTabPanel. Update reads CurrentTabPanel and
 * CurrentPopup every frame to decide which side buttons and labels are visible.
 */
using System;
using UnityEngine;

public class Lobby_Home : MonoBehaviour
{
	/// <summary>
	/// Values index TabPanelList. NONE (-1) means no tab is shown, as after HideAllTabPanel. MAX
	/// (8) is the loop bound, so the list needs at least eight assigned entries.
	/// </summary>
	public enum PANEL_TAB
	{
		NONE = -1,
		HOME,
		READY,
		STORE,
		CHARACTER,
		INVENTORY,
		MERCENARY,
		POST,
		MISSION,
		MAX
	}

	/// <summary>
	/// Values index GridList and are read through GetGrid.
	/// </summary>
	public enum GRID
	{
		BANNER,
		SHOP_WEAPON,
		SHOP_ARMOR,
		MERC,
		INVEN_WEAPON,
		INVEN_ARMOR,
		MISSION,
		MAX
	}

	public enum INVEN_TAB
	{
		IT_WEAPON,
		IT_ARMOR,
		IT_JEWEL,
		IT_VEHICLE,
		IT_MAX
	}

	/// <summary>
	/// Values index NewTagList; ChangeTabPanel turns off the INVENTORY and MERCENARY markers when
	/// those tabs open.
	/// </summary>
	public enum NEW_TAG
	{
		STORE,
		CHARACTER,
		INVENTORY,
		MERCENARY,
		POST,
		MISSION
	}

	/// <summary>
	/// Values index PopupPanelList. NONE (-1) means no tracked popup. MAX (24) is the loop bound in
	/// HideAllPopup, so every slot below it must hold an object.
	/// </summary>
	public enum POPUP
	{
		NONE = -1,
		OPTION,
		INVENTORY_WEAPON_DESC,
		INVENTORY_ARMOR_DESC,
		STORE_WEAPON,
		STORE_ARMOR,
		STORE_DESC,
		STORE_DESC_WEAPON_UPGRADE,
		STORE_DESC_ARMOR_UPGRADE,
		MISSION_REWARD,
		FRIEND_MERCENARY,
		MERCENARY_DESC,
		MERCENARY_COMPOSE,
		MERCENARY_COMPOSE_RESULT,
		STORE_MERCENARY,
		STORE_MERCENARY_RESULT,
		LOGIN_EVENT,
		STORE_CASH,
		STORE_GOLD,
		STORE_KERONSTAR,
		SELECT_GAMEMODE,
		GAMEMODE_STORY,
		NOTICE_POPUP,
		RANDOMBOX,
		COUPON,
		MAX
	}

	public GameObject UISceneTitle;

	public GameObject[] TabPanelList;

	public GameObject[] PopupPanelList;

	public GameObject[] GridList;

	public GameObject[] NewTagList;

	public GameObject SubCharacterFrame;

	public GameObject goPanel_InvenTab;

	public GameObject goLabel_SubChar1_Level;

	public GameObject goLabel_SubChar1_Name;

	public GameObject goLabel_SubChar1_None;

	public GameObject MyLevelProgressbar;

	public GameObject BtnChangeWeapon1;

	public GameObject BtnChangeWeapon2;

	public GameObject goAddFriendRight;

	public GameObject goDelFriendRight;

	public GameObject BtnMainChar;

	/// <summary>
	/// Position in the notice sequence. It builds the PlayerPrefs keys Notice&lt;n&gt; and
	/// Notice&lt;n&gt;Time, and only ShowNextNoticePopup advances it.
	/// </summary>
	public int CurrentNoticeIdx;

	/// <summary>
	/// Tab to return to when STORE_KERONSTAR closes; SetActiveTabPanel overwrites it on every tab
	/// change.
	/// </summary>
	public Lobby_Home.PANEL_TAB PreTabPanel = Lobby_Home.PANEL_TAB.READY;

	/// <summary>
	/// Read every frame by Update and by ProcessHomeUILeft/Right. It is NONE while a full-screen
	/// popup has hidden all tabs.
	/// </summary>
	public Lobby_Home.PANEL_TAB CurrentTabPanel = Lobby_Home.PANEL_TAB.READY;

	/// <summary>
	/// Set at the end of ShowPopup and cleared by ClosePopup and HideAllPopup. The OPTION popup
	/// never changes it.
	/// </summary>
	public Lobby_Home.POPUP CurrentPopup = Lobby_Home.POPUP.NONE;

	/// <summary>
	/// Unity's Object bool test is false for both null and destroyed objects, so a destroyed panel
	/// comes back as null. An index outside the list, such as NONE, still throws.
	/// </summary>
	public GameObject GetTab(Lobby_Home.PANEL_TAB eType)
	{
		if (this.TabPanelList [(int)eType])
		{
			return this.TabPanelList [(int)eType];
		}
		return null;
	}

	/// <summary>
	/// NONE is checked first because its value, -1, cannot index the array. This lets
	/// ClosePopup(NONE) and the final GetPopup test in ClosePopup fall through quietly.
	/// </summary>
	public GameObject GetPopup(Lobby_Home.POPUP eType)
	{
		if (eType == Lobby_Home.POPUP.NONE)
		{
			return null;
		}
		if (this.PopupPanelList [(int)eType])
		{
			return this.PopupPanelList [(int)eType];
		}
		return null;
	}

	public GameObject GetGrid(Lobby_Home.GRID eType)
	{
		if (this.GridList [(int)eType])
		{
			return this.GridList [(int)eType];
		}
		return null;
	}

	/// <summary>
	/// Order matters here: the UI root height is set before InitLobbyHome builds panels, and the
	/// notice check runs after the starting tab and popup are restored, so a notice can replace
	/// them.
	/// </summary>
	private void Start()
	{
		this.UISceneTitle.SetActive(false);
		// 720 stays in place for any screen size not listed; the three wider-than-tall ratios get
		// the fixed heights below.
		int manualHeight = 720;
		switch (GameOption.eGlobalScreenSize)
		{
		case GameOption.SCREEN.SIZE_16_10:
			manualHeight = 790;
			break;
		case GameOption.SCREEN.SIZE_3_2:
			manualHeight = 845;
			break;
		case GameOption.SCREEN.SIZE_4_3:
			manualHeight = 960;
			break;
		}
		base.GetComponent<UIRoot>().manualHeight = manualHeight;
		this.InitLobbyHome();
		// Only stops audio here; the clip plays by default otherwise. SetLobbyBGM toggles it
		// later.
		if (!GameOption.BGMPlay)
		{
			base.audio.Stop();
		}
		// Once IsShowNoticePopup is true, later Start calls skip notices. When there are no
		// notices, it and the login-event flag are set right away, so Update raises the login
		// event on the first frame.
		if (!GamePlay.Instance().IsShowNoticePopup)
		{
			if (SingletonCShap<OptionData>.Instance.NoticeCnt > 0)
			{
				this.ShowNoticePopup();
			}
			else
			{
				GamePlay.Instance().IsShowNoticePopup = true;
				GamePlay.Instance().EnableLoginEventPopup = true;
			}
		}
	}

	/// <summary>
	/// Moves to the next notice. Past the last one, it closes the notice popup, which returns to
	/// the READY tab. It then sets the flags so the next Update raises the login event.
	/// </summary>
	public void ShowNextNoticePopup()
	{
		this.CurrentNoticeIdx++;
		if (this.CurrentNoticeIdx < SingletonCShap<OptionData>.Instance.NoticeCnt)
		{
			this.ShowNoticePopup();
		}
		else
		{
			this.ClosePopup(Lobby_Home.POPUP.NOTICE_POPUP);
			GamePlay.Instance().IsShowNoticePopup = true;
			GamePlay.Instance().EnableLoginEventPopup = true;
		}
	}

	/// <summary>
	/// Shows notice CurrentNoticeIdx unless its Notice&lt;n&gt; flag is non-zero. A stored time
	/// older than 86400 ServerTime units clears the flag first. Example: Notice0Time "1000" and
	/// ServerTime 90000 give elapsed 89000 &gt; 86400, so Notice0 is set to 0, the time is
	/// rewritten to 90000, and the popup shows.
	/// </summary>
	private void ShowNoticePopup()
	{
		string noticeKey = "Notice" + this.CurrentNoticeIdx;
		string timeKey = noticeKey + "Time";
		string savedTime = PlayerPrefs.GetString(timeKey);
		if (savedTime != string.Empty)
		{
			// uint.Parse throws if the stored text isn't a plain unsigned number. The subtraction
			// is unsigned, so a ServerTime smaller than the saved value wraps to a huge number and
			// also triggers the reset.
			uint resetTime = uint.Parse(savedTime);
			uint elapsed = SingletonEx<NetworkManager>.Instance.ServerTime - resetTime;
			if (elapsed > 86400u)
			{
				PlayerPrefs.SetInt(noticeKey, 0);
				PlayerPrefs.SetString(timeKey, SingletonEx<NetworkManager>.Instance.ServerTime.ToString());
			}
		}
		// No time key also means no reset. A missing Notice<n> key reads as 0, so a notice never
		// stored is shown.
		if (PlayerPrefs.GetInt(noticeKey) == 0)
		{
			this.ShowPopup(Lobby_Home.POPUP.NOTICE_POPUP);
			this.GetPopup(Lobby_Home.POPUP.NOTICE_POPUP).GetComponent<GUI_Popup_Notice>().SetNoticePopup(this.CurrentNoticeIdx);
		}
		else
		{
			// ShowNextNoticePopup and this method call each other for every notice already
			// flagged. The depth is bounded by NoticeCnt, and the chain ends in
			// ClosePopup(NOTICE_POPUP) even if no notice was shown.
			this.ShowNextNoticePopup();
		}
	}

	private void ResetNoticePopupCheck()
	{
		for (int i = 0; i < SingletonCShap<OptionData>.Instance.NoticeCnt; i++)
		{
			string key = "Notice" + i;
			PlayerPrefs.SetInt(key, 0);
		}
	}

	/// <summary>
	/// Re-applies widget visibility every frame from CurrentTabPanel and CurrentPopup, so other
	/// scripts only need to change those fields. The main-character button is hidden only on the
	/// CHARACTER tab.
	/// </summary>
	private void Update()
	{
		if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.CHARACTER)
		{
			this.BtnMainChar.SetActive(false);
		}
		else
		{
			this.BtnMainChar.SetActive(true);
		}
		// Left runs before Right because both set SubCharacterFrame, and Right's setting must win,
		// for example on the CHARACTER tab with an empty sub slot.
		this.ProcessHomeUILeft();
		this.ProcessHomeUIRight();
		// Each one-shot flag is consumed the frame it is seen. The else means the tutorial check
		// waits until a frame with no pending login event.
		if (GamePlay.Instance().EnableLoginEventPopup)
		{
			Singleton<MissionManager>.Instance.LoginEvent();
			GamePlay.Instance().EnableLoginEventPopup = false;
		}
		else if (GamePlay.Instance().EnableShowTutorialPopup)
		{
			this.CheckTutorial();
			GamePlay.Instance().EnableShowTutorialPopup = false;
		}
	}

	/// <summary>
	/// READY, STORE, INVENTORY and MERCENARY show the weapon-change buttons and sub-character
	/// frame. CHARACTER, POST and MISSION hide them. HOME and NONE leave them as they were.
	/// </summary>
	private void ProcessHomeUILeft()
	{
		if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.READY)
		{
			this.BtnChangeWeapon1.SetActive(true);
			this.BtnChangeWeapon2.SetActive(true);
			this.SubCharacterFrame.SetActive(true);
		}
		else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.STORE)
		{
			this.BtnChangeWeapon1.SetActive(true);
			this.BtnChangeWeapon2.SetActive(true);
			this.SubCharacterFrame.SetActive(true);
		}
		else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.CHARACTER)
		{
			this.BtnChangeWeapon1.SetActive(false);
			this.BtnChangeWeapon2.SetActive(false);
			this.SubCharacterFrame.SetActive(false);
		}
		else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.INVENTORY)
		{
			this.BtnChangeWeapon1.SetActive(true);
			this.BtnChangeWeapon2.SetActive(true);
			this.SubCharacterFrame.SetActive(true);
		}
		else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.MERCENARY)
		{
			this.BtnChangeWeapon1.SetActive(true);
			this.BtnChangeWeapon2.SetActive(true);
			this.SubCharacterFrame.SetActive(true);
		}
		else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.POST)
		{
			this.BtnChangeWeapon1.SetActive(false);
			this.BtnChangeWeapon2.SetActive(false);
			this.SubCharacterFrame.SetActive(false);
		}
		else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.MISSION)
		{
			this.BtnChangeWeapon1.SetActive(false);
			this.BtnChangeWeapon2.SetActive(false);
			this.SubCharacterFrame.SetActive(false);
		}
		// Any tracked popup hides the weapon buttons but leaves the frame's state from the tab
		// rule above.
		if (this.CurrentPopup != Lobby_Home.POPUP.NONE)
		{
			this.BtnChangeWeapon1.SetActive(false);
			this.BtnChangeWeapon2.SetActive(false);
		}
	}

	/// <summary>
	/// Right-hand sub-character area. A slot whose CharType is -1 shows the "none" label and the
	/// add-friend button. A filled slot shows level, name and the remove button on the four tabs
	/// listed, and hides them on any other tab.
	/// </summary>
	private void ProcessHomeUIRight()
	{
		// The first READY test is a separate if, so on READY the else-if chain below matches
		// nothing and the READY settings stay in place.
		if (GamePlay.Instance().SubChar[0].CharType == -1)
		{
			this.goLabel_SubChar1_Level.SetActive(false);
			this.goLabel_SubChar1_Name.SetActive(false);
			if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.READY)
			{
				this.goAddFriendRight.SetActive(true);
				this.goLabel_SubChar1_None.SetActive(true);
				this.SubCharacterFrame.SetActive(true);
			}
			if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.CHARACTER)
			{
				this.goAddFriendRight.SetActive(false);
				this.goLabel_SubChar1_None.SetActive(true);
				this.SubCharacterFrame.SetActive(true);
			}
			else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.STORE)
			{
				this.goAddFriendRight.SetActive(true);
				this.goLabel_SubChar1_None.SetActive(true);
				this.SubCharacterFrame.SetActive(true);
			}
			else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.INVENTORY)
			{
				this.goAddFriendRight.SetActive(true);
				this.goLabel_SubChar1_None.SetActive(true);
				this.SubCharacterFrame.SetActive(true);
			}
			else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.MERCENARY)
			{
				this.goAddFriendRight.SetActive(true);
				this.goLabel_SubChar1_None.SetActive(true);
				this.SubCharacterFrame.SetActive(true);
			}
			// The remove button never appears for an empty slot, whatever the tab.
			this.goDelFriendRight.SetActive(false);
		}
		else
		{
			this.goAddFriendRight.SetActive(false);
			this.goLabel_SubChar1_None.SetActive(false);
			if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.READY)
			{
				this.goDelFriendRight.SetActive(true);
				this.goLabel_SubChar1_Level.SetActive(true);
				this.goLabel_SubChar1_Name.SetActive(true);
			}
			else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.STORE)
			{
				this.goDelFriendRight.SetActive(true);
				this.goLabel_SubChar1_Level.SetActive(true);
				this.goLabel_SubChar1_Name.SetActive(true);
			}
			else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.INVENTORY)
			{
				this.goDelFriendRight.SetActive(true);
				this.goLabel_SubChar1_Level.SetActive(true);
				this.goLabel_SubChar1_Name.SetActive(true);
			}
			else if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.MERCENARY)
			{
				this.goDelFriendRight.SetActive(true);
				this.goLabel_SubChar1_Level.SetActive(true);
				this.goLabel_SubChar1_Name.SetActive(true);
			}
			else
			{
				this.goDelFriendRight.SetActive(false);
				this.goLabel_SubChar1_Level.SetActive(false);
				this.goLabel_SubChar1_Name.SetActive(false);
			}
		}
		// With a popup open, both friend buttons are hidden. Level and name stay visible only for
		// a mission reward opened over the READY tab.
		if (this.CurrentPopup != Lobby_Home.POPUP.NONE)
		{
			this.goAddFriendRight.SetActive(false);
			this.goDelFriendRight.SetActive(false);
			if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.READY && this.CurrentPopup == Lobby_Home.POPUP.MISSION_REWARD)
			{
				this.goLabel_SubChar1_Level.SetActive(true);
				this.goLabel_SubChar1_Name.SetActive(true);
			}
			else
			{
				this.goLabel_SubChar1_Level.SetActive(false);
				this.goLabel_SubChar1_Name.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Restores the tab and popup saved in GamePlay. ChangeTabPanel runs first because it hides all
	/// popups, and ShowPopup then reopens the saved one. When the saved popup is NONE, ShowPopup
	/// changes nothing, and HideAllPopup afterwards makes sure none is left showing.
	/// </summary>
	public void InitLobbyHome()
	{
		GamePlay.Instance().InitGame();
		this.ChangeTabPanel(GamePlay.Instance().LobbyPanelTabIdx);
		this.ShowPopup(GamePlay.Instance().LobbyPopupIndex);
		if (this.MyLevelProgressbar)
		{
			this.MyLevelProgressbar.GetComponent<GUI_ProgressBarExp>().SetPlayerExp();
		}
		if (GamePlay.Instance().LobbyPopupIndex == Lobby_Home.POPUP.NONE)
		{
			this.HideAllPopup();
		}
		// Marks GAME as the scene to load next from the lobby; OnClickTutorialStart replaces it
		// with TUTORIAL.
		GamePlay.LoadSceneType = SceneManager.SCENE.GAME;
	}

	/// <summary>
	/// Offers the tutorial once per game ID. A different stored SaveGameID is treated as never
	/// offered, so a new account sees the prompt again on this device.
	/// </summary>
	private void CheckTutorial()
	{
		string savedGameID = PlayerPrefs.GetString("SaveGameID");
		string gameID = GameUsers.Instance().PlayerGameID.ToString();
		int tutorialOffered = 0;
		if (savedGameID.Equals(gameID))
		{
			tutorialOffered = PlayerPrefs.GetInt("Tutorial");
		}
		// The flag and ID are saved as soon as the prompt appears, before the answer, so
		// cancelling also counts as offered.
		if (tutorialOffered == 0)
		{
			this.ShowTutorialPopup();
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetString("SaveGameID", gameID);
		}
	}

	public void ShowTutorialPopup()
	{
		SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(SingletonCShap<MessageData>.Instance.GetMessage(90017u), new NoticeButton.Callback(this.OnClickTutorialStart), new NoticeButton.Callback(this.OnTutorialCancel));
	}

	/// <summary>
	/// Loads the scene named by GameOption.LoadSceneName with TUTORIAL set as the type to load.
	/// </summary>
	private void OnClickTutorialStart()
	{
		GamePlay.LoadSceneType = SceneManager.SCENE.TUTORIAL;
		Application.LoadLevel(GameOption.LoadSceneName);
	}

	private void OnTutorialCancel()
	{
	}

	/// <summary>
	/// Hides every tab, HOME included, and sets CurrentTabPanel to NONE. Callers that want a tab
	/// back must go through ChangeTabPanel.
	/// </summary>
	private void HideAllTabPanel()
	{
		for (int i = 0; i < (int)Lobby_Home.PANEL_TAB.MAX; i++)
		{
			this.TabPanelList [i].SetActive(false);
		}
		this.CurrentTabPanel = Lobby_Home.PANEL_TAB.NONE;
	}

	/// <summary>
	/// The final NONE is overwritten when ShowPopup calls this, because ShowPopup assigns
	/// CurrentPopup after its switch.
	/// </summary>
	private void HideAllPopup()
	{
		for (int i = 0; i < (int)Lobby_Home.POPUP.MAX; i++)
		{
			this.PopupPanelList [i].SetActive(false);
		}
		this.CurrentPopup = Lobby_Home.POPUP.NONE;
	}

	/// <summary>
	/// Hides only the outgoing tab and shows the new one. It also saves the new tab to
	/// GamePlay.LobbyPanelTabIdx so InitLobbyHome reopens it on the next load.
	/// </summary>
	private void SetActiveTabPanel(Lobby_Home.PANEL_TAB eType)
	{
		if (this.CurrentTabPanel != Lobby_Home.PANEL_TAB.NONE)
		{
			this.TabPanelList [(int)this.CurrentTabPanel].SetActive(false);
		}
		this.TabPanelList [(int)eType].SetActive(true);
		// PreTabPanel records the outgoing tab. It can be NONE when a full-screen popup hid all
		// tabs first; STORE_KERONSTAR saves its own beforehand for that reason.
		this.PreTabPanel = this.CurrentTabPanel;
		this.CurrentTabPanel = eType;
		GamePlay.Instance().LobbyPanelTabIdx = eType;
	}

	/// <summary>
	/// Main tab switch: it closes every popup, activates the tab, keeps HOME visible alongside it,
	/// and then does the per-tab setup of 3D characters and lists.
	/// </summary>
	public void ChangeTabPanel(Lobby_Home.PANEL_TAB eType)
	{
		// Guest accounts are blocked from POST with an alert, and nothing else changes: the
		// current tab and popup stay as they were.
		if (GameUsers.Instance().GuestLogin && eType == Lobby_Home.PANEL_TAB.POST)
		{
			SingletonEx<NoticeManager>.Instance.ShowAlert(SingletonCShap<MessageData>.Instance.GetMessage(90037u), null);
			return;
		}
		this.HideAllPopup();
		this.SetActiveTabPanel(eType);
		// HOME is the shared frame drawn under every tab. HideAllTabPanel and SetActiveTabPanel
		// can turn it off, so it is switched back on here.
		this.GetTab(Lobby_Home.PANEL_TAB.HOME).SetActive(true);
		GamePlay.Instance().IsMercComposing = false;
		switch (eType)
		{
		case Lobby_Home.PANEL_TAB.READY:
			this.SetShow3DObject(true);
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			this.GetGrid(Lobby_Home.GRID.BANNER).GetComponent<GUI_Grid_Banner>().InitBannerItem();
			break;
		case Lobby_Home.PANEL_TAB.STORE:
			this.SetShow3DObject(true);
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			// Resets the shop focus. The upgrade popups later set it to fixed values.
			GamePlay.Instance().ShopListFocusIndex = -1;
			// Fills a default selection only when none is set: the main weapon's ID if one is
			// equipped, otherwise whatever GetEquipItemID returns for the sub weapon.
			if (GamePlay.Instance().SelectInvenWeaponId == 0u)
			{
				GamePlay.Instance().SelectInvenWeaponId = SingletonCShap<GameInven>.Instance.IsExistsEquipItem(GameInven.EquipPosition.MainWeapon) ? SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.MainWeapon) : SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.SubWeapon);
			}
			if (GamePlay.Instance().SelectInvenArmorId == 0u && SingletonCShap<GameInven>.Instance.IsExistsEquipItem(GameInven.EquipPosition.Costume))
			{
				GamePlay.Instance().SelectInvenArmorId = SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Costume);
			}
			break;
		case Lobby_Home.PANEL_TAB.CHARACTER:
			GamePlay.Instance().ClickSkillIndex = -1;
			// Without the network the previous SelectMainCharType is kept rather than read from
			// the current character.
			if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
			{
				GamePlay.Instance().SelectMainCharType = CharacterData.Instance().GetCharType(SingletonCShap<GameCharacter>.Instance.CurrentCharID);
			}
			Singleton<CharacterManager>.Instance.OnCharacterTabSelect(GamePlay.Instance().SelectMainCharType);
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(true);
			SceneManager.GetCharacterManagerScript().ShowLobbyMainCharacter(false);
			SceneManager.GetCharacterManagerScript().ShowLobbySubCharacter(false);
			break;
		case Lobby_Home.PANEL_TAB.INVENTORY:
			this.NewTagList [(int)Lobby_Home.NEW_TAG.INVENTORY].SetActive(false);
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			SceneManager.GetCharacterManagerScript().ShowLobbyMainCharacter(true);
			SceneManager.GetCharacterManagerScript().ShowLobbySubCharacter(true);
			// Opening the inventory always starts on the weapon sub-tab.
			this.goPanel_InvenTab.GetComponent<GUI_Panel_Item_Tab>().OnClickInvenTab_Weapon();
			break;
		case Lobby_Home.PANEL_TAB.MERCENARY:
		{
			this.NewTagList [(int)Lobby_Home.NEW_TAG.MERCENARY].SetActive(false);
			this.SetShow3DObject(true);
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			this.GetGrid(Lobby_Home.GRID.MERC).GetComponent<GUI_Grid_LobbyMercenary>().InitMercenaryList();
			break;
		}
		case Lobby_Home.PANEL_TAB.POST:
		{
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			this.SetShow3DObject(false);
			this.TabPanelList [(int)Lobby_Home.PANEL_TAB.POST].GetComponent<MailTab>().SetMailTabType();
			break;
		}
		case Lobby_Home.PANEL_TAB.MISSION:
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			this.SetShow3DObject(false);
			this.GetGrid(Lobby_Home.GRID.MISSION).GetComponent<GUI_Mission_Item_Grid>().FillMissionList();
			break;
		}
	}

	/// <summary>
	/// Reads the panel's own active flag, not CurrentPopup, so it also reports popups opened
	/// without becoming current, such as OPTION.
	/// </summary>
	public bool IsShowPopup(Lobby_Home.POPUP eType)
	{
		return this.PopupPanelList [(int)eType].activeSelf;
	}

	/// <summary>
	/// Opens one popup. Full-screen ones hide all popups and tabs first, so their close path must
	/// re-enter a tab. Overlay ones open on top of the current tab. In most cases the 3D characters
	/// are hidden. CurrentPopup is set last.
	/// </summary>
	public void ShowPopup(Lobby_Home.POPUP eType)
	{
		// OPTION is an overlay that returns early, so CurrentPopup keeps whatever popup it opened
		// over.
		if (eType == Lobby_Home.POPUP.OPTION)
		{
			this.PopupPanelList [(int)Lobby_Home.POPUP.OPTION].SetActive(true);
			return;
		}
		switch (eType)
		{
		case Lobby_Home.POPUP.MERCENARY_DESC:
			// During mercenary composition, selecting a mercenary goes to the compose popup
			// instead. The early return leaves CurrentPopup unchanged.
			if (GamePlay.Instance().IsMercComposing)
			{
				this.GetPopup(Lobby_Home.POPUP.MERCENARY_COMPOSE).GetComponent<GUI_Popup_Compose>().OnClickMercItem(GamePlay.Instance().SelectMercenarySlotIndex);
				return;
			}
			this.PopupPanelList [(int)Lobby_Home.POPUP.MERCENARY_DESC].SetActive(true);
			this.PopupPanelList [(int)Lobby_Home.POPUP.MERCENARY_DESC].GetComponent<GUIEntity>().OnOpen();
			this.SetShow3DObject(false);
			break;
		// The three store-description panels are mutually exclusive: each case turns on one panel
		// and turns off the other two.
		case Lobby_Home.POPUP.STORE_DESC:
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE].SetActive(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE].SetActive(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC].SetActive(true);
			this.SetShow3DObject(false);
			break;
		case Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE:
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE].SetActive(true);
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE].SetActive(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC].SetActive(false);
			this.SetShow3DObject(false);
			// A fixed focus value per upgrade popup, 1 here and 7 for armor. Opening the STORE tab
			// resets it to -1.
			GamePlay.Instance().ShopListFocusIndex = 1;
			break;
		case Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE:
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE].SetActive(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE].SetActive(true);
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC].SetActive(false);
			this.SetShow3DObject(false);
			GamePlay.Instance().ShopListFocusIndex = 7;
			break;
		case Lobby_Home.POPUP.INVENTORY_WEAPON_DESC:
			this.SetShow3DObject(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.INVENTORY_WEAPON_DESC].SetActive(true);
			break;
		case Lobby_Home.POPUP.INVENTORY_ARMOR_DESC:
			this.SetShow3DObject(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.INVENTORY_ARMOR_DESC].SetActive(true);
			break;
		case Lobby_Home.POPUP.STORE_WEAPON:
			// Full-screen store pages leave CurrentTabPanel at NONE until ClosePopup sends them
			// back to STORE.
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_WEAPON].SetActive(true);
			this.GetGrid(Lobby_Home.GRID.SHOP_WEAPON).GetComponent<GUI_ListBox_WeaponGrid>().InitStoreWeaponGrid();
			this.SetShow3DObject(false);
			break;
		case Lobby_Home.POPUP.STORE_ARMOR:
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_ARMOR].SetActive(true);
			this.GetGrid(Lobby_Home.GRID.SHOP_ARMOR).GetComponent<GUI_ListBox_ArmorGrid>().InitStoreArmorGrid();
			this.SetShow3DObject(false);
			break;
		case Lobby_Home.POPUP.STORE_MERCENARY:
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_MERCENARY].SetActive(true);
			this.SetShow3DObject(false);
			break;
		case Lobby_Home.POPUP.STORE_MERCENARY_RESULT:
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_MERCENARY].SetActive(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_MERCENARY_RESULT].SetActive(true);
			Singleton<SoundManager>.Instance.OnMercenaryResultSound();
			this.SetShow3DObject(false);
			break;
		case Lobby_Home.POPUP.STORE_CASH:
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.GetPopup(Lobby_Home.POPUP.STORE_CASH).SetActive(true);
			this.SetShow3DObject(false);
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			break;
		case Lobby_Home.POPUP.STORE_GOLD:
			this.HideAllTabPanel();
			this.HideAllPopup();
			this.GetPopup(Lobby_Home.POPUP.STORE_GOLD).SetActive(true);
			this.SetShow3DObject(false);
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			break;
		// Unlike the other full-screen popups, this one records where to return: its close path
		// uses PreTabPanel instead of a fixed tab.
		case Lobby_Home.POPUP.STORE_KERONSTAR:
			// Saved before HideAllTabPanel sets the current tab to NONE, so closing returns to the
			// tab the user came from, or to READY (where the story popup closes to) when a
			// full-screen popup had already hidden every tab.
			this.PreTabPanel = (this.CurrentTabPanel != Lobby_Home.PANEL_TAB.NONE) ? this.CurrentTabPanel : Lobby_Home.PANEL_TAB.READY;
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.GetPopup(Lobby_Home.POPUP.STORE_KERONSTAR).SetActive(true);
			this.SetShow3DObject(false);
			SceneManager.GetCharacterManagerScript().ShowCharacterTabCharacter(false);
			break;
		case Lobby_Home.POPUP.SELECT_GAMEMODE:
			this.HideAllPopup();
			this.HideAllTabPanel();
			// Requests the ranking for the infinity-mode map, with the mode-select popup's
			// UpdateList as the callback. The popup is activated a few lines later, after the 3D
			// characters are hidden.
			GameRanking.Instance().GetRankingList(new GameRanking.OnUpdate(this.GetPopup(Lobby_Home.POPUP.SELECT_GAMEMODE).GetComponent<GUI_Panel_Mode_Select>().UpdateList), SingletonCShap<MapData>.Instance.InfinityMode.ID);
			this.SetShow3DObject(false);
			this.GetPopup(Lobby_Home.POPUP.SELECT_GAMEMODE).SetActive(true);
			break;
		case Lobby_Home.POPUP.GAMEMODE_STORY:
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.SetShow3DObject(false);
			// GetPopup's null check lets a missing story panel be skipped; the tabs and popups are
			// still hidden either way.
			if (this.GetPopup(Lobby_Home.POPUP.GAMEMODE_STORY))
			{
				this.GetPopup(Lobby_Home.POPUP.GAMEMODE_STORY).SetActive(true);
				this.GetPopup(Lobby_Home.POPUP.GAMEMODE_STORY).GetComponent<GUI_Panel_Mode_Story>().Initialize();
			}
			break;
		case Lobby_Home.POPUP.MISSION_REWARD:
			this.PopupPanelList [(int)Lobby_Home.POPUP.MISSION_REWARD].SetActive(true);
			this.PopupPanelList [(int)Lobby_Home.POPUP.MISSION_REWARD].GetComponent<GUI_Popup_Mission_Reward>().Refresh();
			break;
		// Swaps the main lobby character for the friend mercenary display; ClosePopup calls the
		// panel's OnClose for this type.
		case Lobby_Home.POPUP.FRIEND_MERCENARY:
			SceneManager.GetCharacterManagerScript().ShowLobbyMainCharacter(false);
			SceneManager.GetCharacterManagerScript().ShowFriendMercenary();
			this.PopupPanelList [(int)Lobby_Home.POPUP.FRIEND_MERCENARY].SetActive(true);
			break;
		case Lobby_Home.POPUP.MERCENARY_COMPOSE:
			this.SetShow3DObject(false);
			if (this.PopupPanelList [(int)Lobby_Home.POPUP.MERCENARY_DESC].activeSelf)
			{
				this.PopupPanelList [(int)Lobby_Home.POPUP.MERCENARY_DESC].SetActive(false);
			}
			this.PopupPanelList [(int)Lobby_Home.POPUP.MERCENARY_COMPOSE].SetActive(true);
			this.PopupPanelList [(int)Lobby_Home.POPUP.MERCENARY_COMPOSE].SendMessage("OnOpenPopup");
			break;
		case Lobby_Home.POPUP.MERCENARY_COMPOSE_RESULT:
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.SetShow3DObject(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.MERCENARY_COMPOSE_RESULT].SetActive(true);
			break;
		case Lobby_Home.POPUP.NOTICE_POPUP:
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.SetShow3DObject(false);
			this.PopupPanelList [(int)Lobby_Home.POPUP.NOTICE_POPUP].SetActive(true);
			break;
		case Lobby_Home.POPUP.LOGIN_EVENT:
			this.HideAllPopup();
			this.HideAllTabPanel();
			this.GetPopup(Lobby_Home.POPUP.LOGIN_EVENT).SetActive(true);
			this.GetPopup(Lobby_Home.POPUP.LOGIN_EVENT).GetComponent<GUI_Popup_Attendance>().InitPopup();
			this.SetShow3DObject(false);
			break;
		case Lobby_Home.POPUP.COUPON:
			this.GetPopup(Lobby_Home.POPUP.COUPON).SetActive(true);
			break;
		case Lobby_Home.POPUP.RANDOMBOX:
			this.GetPopup(Lobby_Home.POPUP.RANDOMBOX).SetActive(true);
			break;
		}
		// Reached by every case except the early returns above. A value not handled by the switch,
		// including NONE, still becomes CurrentPopup.
		this.CurrentPopup = eType;
	}

	/// <summary>
	/// A request to show is ignored while the mode-select or story popup is active, so the
	/// characters don't appear behind them; hiding always goes through. Both popup slots must be
	/// assigned for the show path.
	/// </summary>
	private void SetShow3DObject(bool show)
	{
		if (show)
		{
			if (this.GetPopup(Lobby_Home.POPUP.SELECT_GAMEMODE).activeSelf)
			{
				return;
			}
			if (this.GetPopup(Lobby_Home.POPUP.GAMEMODE_STORY).activeSelf)
			{
				return;
			}
		}
		if (SceneManager.CharacterManager)
		{
			SceneManager.GetCharacterManagerScript().ShowLobbyMainCharacter(show);
			SceneManager.GetCharacterManagerScript().ShowLobbySubCharacter(show);
		}
	}

	/// <summary>
	/// With NONE current, no case matches, GetPopup returns null, and nothing changes.
	/// </summary>
	public void ClosePopup()
	{
		this.ClosePopup(this.CurrentPopup);
	}

	/// <summary>
	/// Undoes the per-popup setup, then deactivates the panel and clears CurrentPopup. For
	/// full-screen popups, ChangeTabPanel inside the switch already hides every popup, and the
	/// common tail repeats that for this panel.
	/// </summary>
	public void ClosePopup(Lobby_Home.POPUP eType)
	{
		// The OPTION overlay closes without touching CurrentPopup, matching how it was opened.
		if (eType == Lobby_Home.POPUP.OPTION)
		{
			this.PopupPanelList [(int)Lobby_Home.POPUP.OPTION].SetActive(false);
			return;
		}
		switch (eType)
		{
		case Lobby_Home.POPUP.MERCENARY_DESC:
			this.SetShow3DObject(true);
			break;
		case Lobby_Home.POPUP.STORE_DESC:
			// On the CHARACTER tab the store panel's ClosePanel is skipped and the 3D characters
			// stay hidden.
			if (this.CurrentTabPanel != Lobby_Home.PANEL_TAB.CHARACTER)
			{
				this.PopupPanelList [(int)Lobby_Home.POPUP.STORE_DESC].GetComponent<GUI_Panel_Store_Item>().ClosePanel();
				this.SetShow3DObject(true);
			}
			break;
		case Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE:
			this.SetShow3DObject(true);
			break;
		case Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE:
			this.SetShow3DObject(true);
			break;
		case Lobby_Home.POPUP.INVENTORY_WEAPON_DESC:
			// Shows the lobby characters directly rather than through SetShow3DObject, so the
			// mode-popup guard does not apply here.
			SceneManager.GetCharacterManagerScript().ShowLobbyMainCharacter(true);
			SceneManager.GetCharacterManagerScript().ShowLobbySubCharacter(true);
			break;
		case Lobby_Home.POPUP.INVENTORY_ARMOR_DESC:
			SceneManager.GetCharacterManagerScript().ShowLobbyMainCharacter(true);
			SceneManager.GetCharacterManagerScript().ShowLobbySubCharacter(true);
			break;
		case Lobby_Home.POPUP.STORE_WEAPON:
		case Lobby_Home.POPUP.STORE_ARMOR:
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.STORE);
			break;
		case Lobby_Home.POPUP.STORE_MERCENARY:
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.STORE);
			break;
		case Lobby_Home.POPUP.STORE_MERCENARY_RESULT:
			// Closing the result returns to the mercenary store, which then becomes the current
			// popup.
			this.ShowPopup(Lobby_Home.POPUP.STORE_MERCENARY);
			return;
		case Lobby_Home.POPUP.STORE_CASH:
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.STORE);
			break;
		case Lobby_Home.POPUP.STORE_GOLD:
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.STORE);
			break;
		case Lobby_Home.POPUP.STORE_KERONSTAR:
			this.ChangeTabPanel(this.PreTabPanel);
			break;
		case Lobby_Home.POPUP.SELECT_GAMEMODE:
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.READY);
			break;
		case Lobby_Home.POPUP.GAMEMODE_STORY:
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.READY);
			break;
		case Lobby_Home.POPUP.MISSION_REWARD:
			// The READY tab is entered again only if it was current, which reruns its setup,
			// including the banner list; on other tabs the reward popup just closes.
			if (this.CurrentTabPanel == Lobby_Home.PANEL_TAB.READY)
			{
				this.ChangeTabPanel(Lobby_Home.PANEL_TAB.READY);
			}
			break;
		case Lobby_Home.POPUP.FRIEND_MERCENARY:
			this.GetPopup(eType).GetComponent<GUIEntity>().OnClose();
			break;
		case Lobby_Home.POPUP.MERCENARY_COMPOSE:
			this.PopupPanelList [(int)Lobby_Home.POPUP.MERCENARY_COMPOSE].SendMessage("OnClosePopup");
			this.SetShow3DObject(true);
			break;
		case Lobby_Home.POPUP.MERCENARY_COMPOSE_RESULT:
			// The result screen had hidden every tab, so closing goes back to the mercenary tab.
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.MERCENARY);
			break;
		case Lobby_Home.POPUP.NOTICE_POPUP:
			this.PopupPanelList [(int)Lobby_Home.POPUP.NOTICE_POPUP].SetActive(false);
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.READY);
			break;
		case Lobby_Home.POPUP.LOGIN_EVENT:
			this.GetPopup(Lobby_Home.POPUP.LOGIN_EVENT).SetActive(false);
			this.ChangeTabPanel(Lobby_Home.PANEL_TAB.READY);
			break;
		case Lobby_Home.POPUP.COUPON:
			this.GetPopup(Lobby_Home.POPUP.COUPON).SetActive(false);
			break;
		}
		// The shared tail for every type that does not return early; GetPopup(eType) is null for
		// NONE or an unassigned slot, and then only CurrentPopup is cleared.
		if (this.GetPopup(eType))
		{
			this.GetPopup(eType).SetActive(false);
		}
		this.CurrentPopup = Lobby_Home.POPUP.NONE;
	}

	/// <summary>
	/// Works out which mercenary slot holds charType and cancels it. Slot 0 is checked first, so it
	/// wins if both slots match. A type in neither slot does nothing.
	/// </summary>
	public void CancelMercenaryByPopup(int charType)
	{
		int mercenary1Type = SingletonCShap<GameInven>.Instance.GetMercenary1Type();
		int mercenary2Type = CharacterData.Instance().GetCharType(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Mercenary2));
		if (charType == mercenary1Type)
		{
			this.CancelMercenaryBySlot(0);
		}
		else if (charType == mercenary2Type)
		{
			this.CancelMercenaryBySlot(1);
		}
	}

	/// <summary>
	/// Records the slot as GamePlay.SubCharIndex, sets LastSelectedCharType back to the main
	/// character, and removes that slot's lobby model when a character manager exists.
	/// </summary>
	public void CancelMercenaryBySlot(int slotIndex)
	{
		GamePlay.Instance().SubCharIndex = slotIndex;
		GamePlay.Instance().LastSelectedCharType = GamePlay.Instance().MainCharType;
		if (SceneManager.CharacterManager)
		{
			SceneManager.GetCharacterManagerScript().DestroyLobbySubChar(slotIndex);
		}
	}

	/// <summary>
	/// Saves the choice in GameOption.BGMPlay, which Start reads on the next lobby load, and starts
	/// or stops this object's audio right away.
	/// </summary>
	public void SetLobbyBGM(bool OnOff)
	{
		GameOption.BGMPlay = OnOff;
		if (OnOff)
		{
			base.audio.Play();
		}
		else
		{
			base.audio.Stop();
		}
	}
}
