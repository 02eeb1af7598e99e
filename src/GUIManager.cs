using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GUI services of a scene, on the manager prefab: lobby popups opened by other objects, the
/// in-game notices and HP bar, and the end of a stage (dead panel, game over, result, next
/// infinity stage and the way back to the lobby).
/// </summary>
public class GUIManager : Singleton<GUIManager>
{
	public GameObject UIRoot2D;

	public GameObject PlayerHPBarPrefab;		// ProgressBar with Inner/Outer GUITexture children
	public float HPBarHeight = 2.5f;			// world height of the bar above the player's feet
	public float NoticeShowTime = 2.0f;
	public float EscapeTime = 5.0f;				// length of the escape dropship before the next stage loads

	GameObject goPlayerHPBar;
	GameObject goHPBarTarget;

	bool bEscape = false;
	bool bGameEndCamera = false;

	public void InitGUIManager()
	{
		UIRoot2D = GameObject.Find("UI Root (2D)");
		if (UIRoot2D == null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}
	}

	void Update()
	{
		UpdatePlayerHPBar();

		if (Singleton<SceneManager>.Instance.SceneType != SceneManager.SCENE.GAME)
			return;

		GamePlay gp = GamePlay.Instance();
		if (!gp.IsGamePlaying || gp.ResultScene || bEscape)
			return;

		switch (gp.eResultType)
		{
		case GamePlay.RESULT_TYPE.VICTORY:
			if (gp.FinalBossDead)
			{
				// The boss's coins can still be picked up: ItemManager calls LoadResult 7 s after
				// the boss drop.
				if (!bGameEndCamera)
				{
					bGameEndCamera = true;
					SceneManager.GetCameraManagerScript().OnGameEndCamera();
				}
			}
			else
			{
				LoadResult();
			}
			break;
		case GamePlay.RESULT_TYPE.LOSE:
		case GamePlay.RESULT_TYPE.FINISH:
			LoadResult();
			break;
		default:
			if (IsFinalRoundCleared())
			{
				if (GamePlay.InfinityMode)
					NextInfinityStage();
				else
					gp.eResultType = GamePlay.RESULT_TYPE.VICTORY;
			}
			break;
		}
	}

	/// <summary>
	/// The last round of the map has spawned everything and the field is empty; SpawnManager then
	/// stops starting waves.
	/// </summary>
	bool IsFinalRoundCleared()
	{
		GamePlay gp = GamePlay.Instance();
		if (!gp.UseSpawnTable || gp.CurrentRoundCount == 0 || gp.CurrentRoundCount < gp.FinalRoundCount)
			return false;

		SpawnManager spawn = SceneManager.GetSpawnManagerScript();
		return !spawn.IsWaveTime && spawn.IsAllMobSpawnedRound && gp.GetMobCount() + gp.GetBossCount() == 0;
	}

	/// <summary>
	/// Infinity stages are the infinity maps in table order. After the last one the run starts over
	/// at the first, one clear higher (mobs get stronger with ClearCount).
	/// </summary>
	void NextInfinityStage()
	{
		GamePlay gp = GamePlay.Instance();

		List<uint> stageList = new List<uint>();
		foreach (uint mapID in GameData<MapData>.Record<MapData.Data>.Keys)
		{
			if (SingletonCShap<MapData>.Instance.GetGameMode(mapID) == MapData.MODE.Infinity)
				stageList.Add(mapID);
		}

		int next = stageList.IndexOf(gp.CurrentMapIndex) + 1;
		if (next >= stageList.Count)
		{
			next = 0;
			gp.ClearCount++;
		}
		gp.FinalStageCount = (uint)stageList.Count;
		gp.CurrentMapIndex = stageList[next];

		EscapeScene();
	}

	#region Stage end

	/// <summary>
	/// Every character's death reports here; only the player's counts. The first death offers the
	/// dead panel (change character, rental or give up); a death after a dead item was used ends
	/// the game.
	/// </summary>
	public void ProcessDeadItem()
	{
		GameObject player = CharacterManager.Player;
		if (player == null || !player.GetComponent<GameEntity>().IsDying)
			return;

		if (GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NONE)
			return;

		if (GamePlay.Instance().UseDeadItem)
			GameOver();
		else
			ShowDeadPanel();
	}

	/// <summary>
	/// InGameUIControl shows the panel and runs its 10 s countdown while IsShowDeadPanel is set.
	/// </summary>
	public void ShowDeadPanel()
	{
		GamePlay.Instance().IsShowDeadPanel = true;
		GamePlay.Instance().eResultType = GamePlay.RESULT_TYPE.GOTO_PROGRESS;
		UIRoot2D.GetComponent<InGameUIControl>().ShowDeadCount(true);
	}

	/// <summary>
	/// Gives up: the same outcome as a dead panel that runs out (infinity counts as a finished run,
	/// story as a loss).
	/// </summary>
	public void GameOver()
	{
		GamePlay gp = GamePlay.Instance();
		gp.IsShowDeadPanel = false;
		gp.eResultType = (gp.GetCurrentGameMode() == MapData.MODE.Infinity) ? GamePlay.RESULT_TYPE.VICTORY : GamePlay.RESULT_TYPE.LOSE;
		LoadResult();
	}

	/// <summary>
	/// Closes the stage on its result: the finish or fail panel plays, then reports the game end to
	/// the server and opens the reward and result panels.
	/// </summary>
	public void LoadResult()
	{
		GamePlay gp = GamePlay.Instance();
		if (gp.ResultScene)
			return;

		gp.ResultScene = true;
		gp.IsShowDeadPanel = false;

		if (gp.eResultType == GamePlay.RESULT_TYPE.VICTORY && !GamePlay.InfinityMode)
			gp.AddClearMap(gp.CurrentMapIndex);

		if (Singleton<MissionManager>.Instance)
			Singleton<MissionManager>.Instance.CombatGoldScoreQuest();

		SetPauseBtn(false);
		UIRoot2D.SendMessage("ShowPanelGameFinish");
	}

	/// <summary>
	/// Leaves the stage for the map in GamePlay.CurrentMapIndex: the escape dropship plays when the
	/// camera path is on, then the loader starts the stage.
	/// </summary>
	public void EscapeScene()
	{
		bEscape = true;
		if (GameOption.CameraPath)
		{
			SceneManager.GetCameraManagerScript().InitScriptCamera(true);
			Invoke("LoadGameScene", EscapeTime);
		}
		else
		{
			LoadGameScene();
		}
	}

	void LoadGameScene()
	{
		GamePlay.LoadSceneType = SceneManager.SCENE.GAME;
		Application.LoadLevel(GameOption.LoadSceneName);
	}

	public void LoadLobby()
	{
		LoadLobbyScene(Lobby_Home.PANEL_TAB.READY, Lobby_Home.POPUP.NONE);
	}

	public void LoadLobbyStore()
	{
		LoadLobbyScene(Lobby_Home.PANEL_TAB.STORE, Lobby_Home.POPUP.NONE);
	}

	public void LoadLobbyStoryMode()
	{
		LoadLobbyScene(Lobby_Home.PANEL_TAB.READY, Lobby_Home.POPUP.GAMEMODE_STORY);
	}

	public void LoadWeaponUpgrade()
	{
		LoadLobbyScene(Lobby_Home.PANEL_TAB.STORE, Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE);
	}

	public void LoadMercenaryPickup()
	{
		LoadLobbyScene(Lobby_Home.PANEL_TAB.STORE, Lobby_Home.POPUP.STORE_MERCENARY);
	}

	/// <summary>
	/// Lobby_Home opens this tab and popup when it starts (InitLobbyHome).
	/// </summary>
	void LoadLobbyScene(Lobby_Home.PANEL_TAB tab, Lobby_Home.POPUP popup)
	{
		GamePlay.Instance().LobbyPanelTabIdx = tab;
		GamePlay.Instance().LobbyPopupIndex = popup;
		GamePlay.LoadSceneType = SceneManager.SCENE.LOBBY_HOME;
		Application.LoadLevel(GameOption.LoadSceneName);
	}

	#endregion

	#region In-game HUD

	public void Pause()
	{
		Time.timeScale = 0f;
	}

	public void Play()
	{
		Time.timeScale = 1f;
	}

	public void SetPauseBtn(bool show)
	{
		UIRoot2D.GetComponent<InGameUIControl>().SetBtnPause(show);
	}

	public void ResetInGameUI()
	{
		UIRoot2D.GetComponent<InGameUIControl>().Reset();
	}

	public void CreatePlayerHPBar(GameObject player)
	{
		if (!GameOption.PlayerHPBar)
			return;

		goPlayerHPBar = (GameObject)Instantiate(PlayerHPBarPrefab);
		goPlayerHPBar.GetComponent<ProgressBar>().SetTargetObject(player);
		goHPBarTarget = player;
	}

	public void DestroyPlayerHPBar()
	{
		if (goPlayerHPBar)
			Destroy(goPlayerHPBar);
	}

	// No vehicle HP bar is ever made; the vehicle's end calls this all the same.
	public void DestroyVehicleHPBar()
	{
	}

	/// <summary>
	/// The bar follows the player's HP and stands above the player on screen. It removes itself
	/// once the player object is gone.
	/// </summary>
	void UpdatePlayerHPBar()
	{
		if (goPlayerHPBar == null || goHPBarTarget == null)
			return;

		GameEntity entity = goHPBarTarget.GetComponent<GameEntity>();
		ProgressBar bar = goPlayerHPBar.GetComponent<ProgressBar>();
		bar.SetMaxCurrentPoint(entity.MaxHP, entity.HP);
		if (Camera.main)
		{
			bar.SetTargetPosition(Camera.main.WorldToViewportPoint(goHPBarTarget.transform.position + Vector3.up * HPBarHeight));
		}
	}

	/// <summary>
	/// Shows the notice sprite named after the type (a child of the item-active panel) for a
	/// moment.
	/// </summary>
	public void ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE type)
	{
		GameObject panel = UIRoot2D.GetComponent<InGameUIControl>().Panel_ItemActive;
		Transform sprite = panel.transform.FindChild(type.ToString());
		if (sprite)
		{
			sprite.gameObject.SetActive(true);
			StartCoroutine(HideNotice(sprite.gameObject));
		}
	}

	/// <summary>
	/// Shows the skill-active panel with the name of the skill a mercenary just used.
	/// </summary>
	public void ShowSkillSprite(uint skillIdx)
	{
		GameObject panel = UIRoot2D.GetComponent<InGameUIControl>().Panel_SkillActive;
		panel.SetActive(true);
		UILabel label = panel.GetComponentInChildren<UILabel>();
		if (label)
		{
			label.text = SkillData.Instance().Skill[skillIdx].Name;
		}
		StartCoroutine(HideNotice(panel));
	}

	IEnumerator HideNotice(GameObject notice)
	{
		yield return new WaitForSeconds(NoticeShowTime);
		notice.SetActive(false);
	}

	#endregion

	#region Lobby

	Lobby_Home GetLobbyHome()
	{
		return UIRoot2D.GetComponent<Lobby_Home>();
	}

	public void OpenBanner(int index)
	{
		OptionData optionData = SingletonCShap<OptionData>.Instance;
		string url = optionData.GetOpenURL(optionData.GetBannerID(index));
		if (!string.IsNullOrEmpty(url))
		{
			Application.OpenURL(url);
		}
	}

	/// <summary>
	/// The popup's start button is the map button that asked for it; it starts the game once a
	/// friend's mercenary is picked (or skipped).
	/// </summary>
	public void ShowFriendMercenaryPopup(GameObject btnGameStart)
	{
		Lobby_Home lobbyHome = GetLobbyHome();
		lobbyHome.GetPopup(Lobby_Home.POPUP.FRIEND_MERCENARY).GetComponent<GUI_Popup_FriendMercenary>().btnGameStart = btnGameStart;
		lobbyHome.ShowPopup(Lobby_Home.POPUP.FRIEND_MERCENARY);
	}

	public void CloseFriendMercenaryPopup()
	{
		GetLobbyHome().ClosePopup(Lobby_Home.POPUP.FRIEND_MERCENARY);
	}

	/// <summary>
	/// Items can arrive outside the lobby too (stage rewards); the tag then waits for the next
	/// lobby visit.
	/// </summary>
	public void SetNewFlag(Lobby_Home.NEW_TAG tag, bool show)
	{
		Lobby_Home lobbyHome = GetLobbyHome();
		if (lobbyHome)
		{
			lobbyHome.NewTagList[(int)tag].SetActive(show);
		}
	}

	public void ShowLoginEventPopup()
	{
		GetLobbyHome().ShowPopup(Lobby_Home.POPUP.LOGIN_EVENT);
	}

	/// <summary>
	/// A quest reached its reward: the mission reward popup shows it. In a stage the mission
	/// message already reports it.
	/// </summary>
	public void ShowRewardPopup(uint missionID)
	{
		Lobby_Home lobbyHome = GetLobbyHome();
		if (lobbyHome == null)
			return;

		QuestData questData = SingletonCShap<QuestData>.Instance;
		for (int i = 0; i < questData.TotalQuestListCnt; i++)
		{
			if (questData.TotalQuestList[i].ID == missionID)
			{
				GamePlay.Instance().MissionTabItemIndex = i;
				lobbyHome.ShowPopup(Lobby_Home.POPUP.MISSION_REWARD);
				break;
			}
		}
	}

	/// <summary>
	/// The equipped costume's HP on top of the character's own, with its upgrades.
	/// </summary>
	public string GetOptionPlusHP()
	{
		int hp = 0;
		int idx = GetEquipArmorIndex();
		if (idx != -1)
		{
			hp = InvenItemData.Armor[idx].HP + InvenItemData.Armor[idx].UpHP * GetEquipUpgradeCount(GameInven.EquipPosition.Costume);
		}
		return "+" + hp;
	}

	public string GetOptionPlusMoveSpeed()
	{
		float speed = 0f;
		int idx = GetEquipArmorIndex();
		if (idx != -1)
		{
			speed = InvenItemData.Armor[idx].MoveSpeed + InvenItemData.Armor[idx].UpSpeed * GetEquipUpgradeCount(GameInven.EquipPosition.Costume);
		}
		return "+" + speed;
	}

	/// <summary>
	/// The equipped main weapon's damage with its upgrades.
	/// </summary>
	public string GetOptionPlusDamage()
	{
		int damage = 0;
		int idx = WeaponData.Instance().GetWeaponIndex(SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.MainWeapon));
		if (idx != -1)
		{
			damage = WeaponData.Instance().Weapon[idx].UIDamage + WeaponData.Instance().Weapon[idx].UpDamage * GetEquipUpgradeCount(GameInven.EquipPosition.MainWeapon);
		}
		return "+" + damage;
	}

	int GetEquipArmorIndex()
	{
		return InvenItemData.Instance().GetItemIndex(ItemData.INVEN_TYPE.ARMOR, SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Costume));
	}

	// Level 1 is the base item; each level above adds one upgrade step.
	int GetEquipUpgradeCount(GameInven.EquipPosition pos)
	{
		uint level = SingletonCShap<GameInven>.Instance.GetEquipItemLevel(pos);
		return level > 1 ? (int)(level - 1) : 0;
	}

	#endregion
}
