/*
 * Runs the in-game HUD. Start fits the UI root and button anchors to the screen ratio, records the
 * button offsets and lays out the pad. Update then sets the dead countdown, fury bar, boss gauge
 * and control anchors from GamePlay state every frame. Character change and rental share BuyItemID
 * through a purchase flow: a missing item leads to a gold check and a confirmation dialog, BuyItem
 * sends the purchase, and the success alert returns through BackGame to the show method for that
 * item. ShowPanelGameFinish plays the finish animations with SendGameEnd as their callback name,
 * and the server's reply to that call opens the reward panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameUIControl : MonoBehaviour
{
	public GameObject Panel_Store;
	public GameObject Panel_Game;
	public GameObject Panel_Result_Infinity;
	public GameObject Panel_Result_Story;
	public GameObject Panel_Dark;
	public GameObject Panel_Dead;
	public GameObject Panel_BossGuage;
	public GameObject Panel_Pause;
	public GameObject Panel_Info;
	public GameObject Panel_ItemActive;
	public GameObject Panel_SkillActive;
	public GameObject Panel_Cheat;
	public GameObject Panel_CharacterChange;
	public GameObject Panel_Finish;
	public GameObject Panel_Fail;
	public GameObject Panel_Reward_select;
	public GameObject LeftPadBtn;
	public GameObject RightPadBtn;
	public GameObject ScreenTouchBtn;
	public GameObject Progress_Fury;
    public GameObject LevelUpPopup;
	public GameObject Panel_Round;

    public GameObject Anchor_Moa;
    public GameObject Anchor_Fire;
    public GameObject Anchor_Roll;
    public GameObject Anchor_Skill;
    public GameObject Anchor_Weapon;
    public GameObject Anchor_Left;
    public GameObject Anchor_Right;
    public GameObject Anchor_Boss;
    public GameObject Anchor_Touch;
    public GameObject Anchor_Touch_R;

	public GameObject CheatBtn;
	public GameObject BtnPause;

    /// <summary>
    /// Offsets recorded in Start after the screen-ratio adjustment; LeftPad puts them back
    /// unchanged and RightPad mirrors their x.
    /// </summary>
    private Vector2 FireBtn_BasePos;
    private Vector2 RollBtn_BasePos;
    private Vector2 WeaponBtn_BasePos;
    private Vector2 MoaBtn_BasePos;
    private Vector2 SkillBtn_BasePos;
    private Vector2 Anchor_Touch_BasePos;
    private Vector2 HPDrink_BasePos;

    public Transform trInnerSprite;
    public GameObject ExpGuage;

    public bool bShowInfoPanel = false;
    public bool bShowCheatPanel = false;

    public GameObject DeadCount;

    /// <summary>
    /// Seconds the dead panel has been up during play; reset to 0 when the panel hides or the
    /// countdown ends.
    /// </summary>
    float AccumDeadPanelTime = 0;

	/// <summary>
	/// Full-health scale of the boss bar, taken from trInnerSprite in Start; Update scales only its
	/// x.
	/// </summary>
	Vector3 InitLocalScale = Vector3.zero;
	Vector3 LocalScale = Vector3.zero;

	/// <summary>
	/// Shop item the current purchase flow is for; BuyItem sends it and SuccessToBuyItem and
	/// BackGame read it, so each show method sets it before prompting.
	/// </summary>
	uint BuyItemID = 0;
    /// <summary>
    /// Set by BackGame after a rental purchase succeeds, so the following ShowPanelCharacterRental
    /// applies the rental instead of offering to buy again, then clears it.
    /// </summary>
    bool EnableRental = false;

	void Start ()
	{
        // 720 stays for 16:10 and for any ratio without a case; only 4:3 raises it to 840.
        int nManualHeight = 720;
        switch(GameOption.eGlobalScreenSize)
        {
            case GameOption.SCREEN.SIZE_16_10: nManualHeight = 720; break;
            case GameOption.SCREEN.SIZE_3_2:
                // 3:2 and 4:3 move the same anchors to the same offsets; only the root height
                // differs.
                nManualHeight = 720;

                //UI 위치 보정
                Anchor_Left.GetComponent<UIAnchor>().relativeOffset = new Vector2(0, -0.44f);
                Anchor_Right.GetComponent<UIAnchor>().relativeOffset = new Vector2(0, -0.44f);

                Anchor_Fire.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.12f, -0.33f);
                Anchor_Roll.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.29f, -0.4f);

                Anchor_Boss.GetComponent<UIAnchor>().relativeOffset = new Vector2(0, 0.05f);
                break;
            case GameOption.SCREEN.SIZE_4_3: 
                nManualHeight = 840;

                //UI 위치 보정
                Anchor_Left.GetComponent<UIAnchor>().relativeOffset = new Vector2(0, -0.44f);
                Anchor_Right.GetComponent<UIAnchor>().relativeOffset = new Vector2(0, -0.44f);

                Anchor_Fire.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.12f, -0.33f);
                Anchor_Roll.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.29f, -0.4f);

                Anchor_Boss.GetComponent<UIAnchor>().relativeOffset = new Vector2(0, 0.05f);
                break;
        }
        GetComponent<UIRoot>().manualHeight = nManualHeight;

		Panel_Dead.SetActive(false);
		Panel_Result_Infinity.SetActive(false);
		Panel_Result_Story.SetActive(false);
		Panel_Dark.SetActive(false);
        Panel_CharacterChange.SetActive ( false );
        LevelUpPopup.SetActive(false);

		if(GamePlay.InfinityMode)
		{
			if(Panel_Round)
				Panel_Round.SetActive(true);
		}
		else
		{
			if(Panel_Round)
			Panel_Round.SetActive(false);
		}

		if(GameOption.DevUI)
			CheatBtn.SetActive(true);
		else
			CheatBtn.SetActive(false);

		// These reads come after the ratio adjustment above, so the stored base offsets already
		// include it.
		FireBtn_BasePos  = Anchor_Fire.GetComponent<UIAnchor>().relativeOffset;
		RollBtn_BasePos = Anchor_Roll.GetComponent<UIAnchor>().relativeOffset;
		MoaBtn_BasePos = Anchor_Moa.GetComponent<UIAnchor>().relativeOffset;
		SkillBtn_BasePos = Anchor_Skill.GetComponent<UIAnchor>().relativeOffset;
		WeaponBtn_BasePos = Anchor_Weapon.GetComponent<UIAnchor>().relativeOffset;
		Anchor_Touch_BasePos = Anchor_Touch.GetComponent<UIAnchor>().relativeOffset;

        // Reset needs the base offsets just stored, so it must follow them.
        Reset();

		InitLocalScale = trInnerSprite.localScale;
    }

    private System.Collections.IEnumerator UpdateInGameUI()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine("UpdateInGameUI");
    }

	public void SetBtnPause(bool show)
	{
		BtnPause.SetActive(show);
	}

	void Update()
	{
		GameObject Player = CharacterManager.Player;
        // The dead panel and fury bar are skipped while there is no character manager or player.
        if ( SceneManager.CharacterManager && Player )
        {
            if ( GamePlay.Instance().IsShowDeadPanel )
            {
                Panel_Dead.SetActive(true);
                if ( GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.GOTO_PROGRESS )
                {
                    AccumDeadPanelTime += Time.deltaTime;

                    if ( DeadCount )
                    {
                        // Counts down from 10: after 3.7 seconds the label reads 7.
                        int nTime = 10 - (int)AccumDeadPanelTime;
                        DeadCount.GetComponent<UILabel>().text = nTime.ToString();
                    }

                    // Once 10 seconds pass, the panel is dropped; a player still dying then ends
                    // the stage, counted as VICTORY in Infinity mode and LOSE otherwise.
                    if ( AccumDeadPanelTime > 10 )
                    {
                        AccumDeadPanelTime = 0;
                        GamePlay.Instance().IsShowDeadPanel = false;
                        if ( Player.GetComponent<GameEntity>().IsDying )
                        {
                            GamePlay.Instance().eResultType =
                                ( GamePlay.Instance().GetCurrentGameMode() == MapData.MODE.Infinity ) ? GamePlay.RESULT_TYPE.VICTORY : GamePlay.RESULT_TYPE.LOSE;
                        }
                    }
                }
            }
            else
            {
                Panel_Dead.SetActive(false);
                AccumDeadPanelTime = 0;
            }

            // FuryEnergy is scaled by 0.01, so 100 fills the slider and 45 fills 0.45 of it.
            Progress_Fury.GetComponent<UISlider>().sliderValue = GamePlay.Instance().FuryEnergy * 0.01f;
        }

		if(GamePlay.Instance().BossCount >= 1)
		{
			// The gauge opens only when EnableShowBossGauge allows it, and it is resized only from
			// the next frame on.
			if(Panel_BossGuage.activeSelf == false)
			{
				if(GamePlay.Instance().EnableShowBossGauge == true)
				{
					Panel_BossGuage.SetActive(true);
				}
			}
			else
			{
				if(trInnerSprite)
				{
					float fBossMaxHP = GamePlay.Instance().BossMaxHP;
					float fBossCurrentHP = GamePlay.Instance().BossCurrentHP;
					// This equals the initial width times current over max HP: max 1000 and
					// current 250 give 1000/250 = 4, so the bar is a quarter wide; a current HP of
					// 0 makes the divisor infinite and the width 0.
					LocalScale.x = InitLocalScale.x / (fBossMaxHP / fBossCurrentHP);
					LocalScale.y = InitLocalScale.y;
					LocalScale.z = 1f;
					trInnerSprite.localScale = LocalScale;
				}
			}
		}
		else if(Panel_BossGuage.activeSelf)
			Panel_BossGuage.SetActive(false);

        if ( Input.GetKeyUp ( KeyCode.I ) )
        {
            ToggleInfoPanel ();
        }

		// The fire anchor is hidden here, and the layout code below keeps it hidden on the result
		// scene.
		if(GamePlay.Instance().ResultScene)
			Anchor_Fire.SetActive(false);

		bool bIsRiding = false;
		// Riding counts only when a vehicle is equipped (index not -1), it has not exploded and
		// the player entity reports riding.
		if(GamePlay.Instance().VehicleExplosion == false && GameNetwork.Instance().Player.EquipVehicleIndex != -1)
		{
			if(Player && Player.GetComponent<GameEntity>().IsRiding == true)
				bIsRiding = true;
		}

		// While riding, roll, skill and weapon hide; the pad setting then picks between the Moa
		// and fire buttons and the two touch anchors.
		if(bIsRiding == true)
		{
			Anchor_Roll.SetActive(false);
			Anchor_Skill.SetActive(false);
			Anchor_Weapon.SetActive(false);
			
			if(GameOption.VirtualPadMode == true)
			{
				Anchor_Moa.SetActive(true);
				Anchor_Fire.SetActive(!GamePlay.Instance().ResultScene);
				Anchor_Touch.SetActive(false);
				Anchor_Touch_R.SetActive(false);
			}
			else
			{
				Anchor_Moa.SetActive(false);
				Anchor_Fire.SetActive(false);
				Anchor_Touch.SetActive(true);
				Anchor_Touch_R.SetActive(true);
			}
		}
		else
		{
			// Virtual pad mode shows all button anchors and hides the touch areas; touch mode does
			// the reverse.
			if(GameOption.VirtualPadMode == true)
			{
				Anchor_Skill.SetActive(true);
				Anchor_Moa.SetActive(true);
				Anchor_Weapon.SetActive(true);
				Anchor_Roll.SetActive(true);
				Anchor_Fire.SetActive(!GamePlay.Instance().ResultScene);
				Anchor_Touch.SetActive(false);
				Anchor_Touch_R.SetActive(false);
			}
			else
			{
				Anchor_Skill.SetActive(false);
				Anchor_Moa.SetActive(false);
				Anchor_Weapon.SetActive(false);
				Anchor_Roll.SetActive(false);
				Anchor_Fire.SetActive(false);
				Anchor_Touch.SetActive(true);
				Anchor_Touch_R.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Skill and Moa go on the left and fire, roll and weapon on the right, at the stored base
	/// offsets.
	/// </summary>
	void LeftPad()
	{
		Anchor_Skill.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
		Anchor_Skill.GetComponent<UIAnchor>().relativeOffset = SkillBtn_BasePos;

		Anchor_Moa.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
		Anchor_Moa.GetComponent<UIAnchor>().relativeOffset = MoaBtn_BasePos;

		Anchor_Fire.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
		Anchor_Fire.GetComponent<UIAnchor>().relativeOffset = FireBtn_BasePos;

		Anchor_Roll.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
		Anchor_Roll.GetComponent<UIAnchor>().relativeOffset = RollBtn_BasePos;

		Anchor_Weapon.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
		Anchor_Weapon.GetComponent<UIAnchor>().relativeOffset = WeaponBtn_BasePos;
	}

	/// <summary>
	/// Swaps every side and negates the x offset, so the layout mirrors LeftPad: a base of (-0.12,
	/// -0.33) on the right becomes (0.12, -0.33) on the left.
	/// </summary>
	void RightPad()
	{
		Anchor_Skill.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
		Anchor_Skill.GetComponent<UIAnchor>().relativeOffset = new Vector2(-SkillBtn_BasePos.x, SkillBtn_BasePos.y);

		Anchor_Moa.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
		Anchor_Moa.GetComponent<UIAnchor>().relativeOffset = new Vector2(-MoaBtn_BasePos.x, MoaBtn_BasePos.y);

		Anchor_Fire.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
		Anchor_Fire.GetComponent<UIAnchor>().relativeOffset = new Vector2(-FireBtn_BasePos.x, FireBtn_BasePos.y);

		Anchor_Roll.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
		Anchor_Roll.GetComponent<UIAnchor>().relativeOffset = new Vector2(-RollBtn_BasePos.x, RollBtn_BasePos.y);

		Anchor_Weapon.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
		Anchor_Weapon.GetComponent<UIAnchor>().relativeOffset = new Vector2(-WeaponBtn_BasePos.x, WeaponBtn_BasePos.y);
	}

	public void Reset()
	{
		// The mirrored layout is used only in virtual pad mode with LeftPad off; touch mode always
		// uses LeftPad.
		if(GameOption.VirtualPadMode)
		{
			if(GameOption.LeftPad == true)
			{
				LeftPad();
			}
			else
			{
				RightPad();
			}
		}
		else
		{
			LeftPad();
		}
	}

	/// <summary>
	/// The panel follows the pause flag after TogglePause flips it, so the two stay in step.
	/// </summary>
	public void TogglePausePanel()
	{
        TogglePause();
		if(GamePlay.Instance().bPause)
        {
            Panel_Pause.SetActive(true);
        }
		else
        {
            Panel_Pause.SetActive(false);
        }
	}

    /// <summary>
    /// Flips GamePlay's shared pause flag and tells the GUI manager to pause or resume to match.
    /// </summary>
    public void TogglePause()
    {
        GamePlay.Instance().bPause = !GamePlay.Instance().bPause;

        if (GamePlay.Instance().bPause)
        {
            SceneManager.GetGUIManagerScript().Pause();
        }
        else
        {
            SceneManager.GetGUIManagerScript().Play();
        }
    }

    public void ToggleInfoPanel()
	{
        // The flag starts false, so the first toggle shows the panel.
        bShowInfoPanel = !bShowInfoPanel;

		Panel_Info.SetActive(bShowInfoPanel);
	}

	public void ToggleCheatPanel()
	{
        bShowCheatPanel = !bShowCheatPanel;

        Panel_Cheat.SetActive ( bShowCheatPanel );
	}
	
	public void ShowPanelCharacterChange()
	{
		// Set first so that the purchase, the success alert and BackGame all refer to the random
		// character box.
		BuyItemID = (uint)GiftBoxItemData.eBOXITEM_TYPE.RANDOM;
		
		// Owning a change item opens the panel directly; otherwise the player is offered the item
		// for gold.
		if ( SingletonCShap<GameInven>.Instance.GetChangeCharItemCount () > 0 )
		{
			GamePlay.Instance().IsShowChangeCharacterPanel = true;
            Panel_CharacterChange.SetActive ( true );
            Panel_CharacterChange.GetComponent<GUI_PanelChangeCharacter>().InitCharacterButtons();
		}
		else
		{
			int price = SingletonCShap<ShopData>.Instance.GetShopItemPrice(BuyItemID, ShopData.SALEMETHOD.Gold);
			// Without enough gold, the dialog offers the gold store and cancelling ends the game;
			// the early return also leaves the dead countdown showing.
			if(GameUsers.Instance().PlayerGameInfo.CanBuyWithGameMoney((uint)price) == false)
			{
				SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(SingletonCShap<MessageData>.Instance.GetMessage((uint)MessageData.TYPE.BUY_GOLD), BuyGameMoney, CancelAction);
				return;
			}
			
			string strContent = SingletonCShap<MessageData>.Instance.GetMessage((uint)MessageData.TYPE.BUY_ITEM);
			SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(string.Format(strContent, SingletonCShap<ShopData>.Instance.GetShopItemName(BuyItemID)), BuyItem, CancleToBuyItem);
		}
        // Reached after opening the panel or showing the purchase dialog, and hides the dead
        // countdown.
        ShowDeadCount(false);
	}
	
	void BuyGameMoney()
	{
		Panel_Store.GetComponent<GUI_Panel_Store>().SetShowPopupGold(true);
	}
	
	void BuyItem()
	{
		// Sends BuyItemID with a second argument of 0; SuccessToBuyItem is the success callback
		// and no failure callback is given.
		SingletonEx<NetworkManager>.Instance.BuyItem(SuccessToBuyItem, null, new object[]{ BuyItemID, 0u, });
	}
	
	void CancleToBuyItem()
	{
		SingletonEx<NoticeManager>.Instance.ShowAlert(SingletonCShap<MessageData>.Instance.GetMessage((uint)MessageData.TYPE.BUY_CANCEL), CancelAction);
	}
	
	/// <summary>
	/// Cancelling any of these purchase dialogs ends the game through the GUI manager.
	/// </summary>
	void CancelAction()
	{
		Singleton<GUIManager>.Instance.GameOver();
	}
	
	public NetCallback SuccessToBuyItem(params object[] args)
	{
		// The alert is shown only when ParamsUtil.checkParams accepts the reply for a count of 4;
		// in either case the method returns a NetCallback wrapping itself.
		if (ParamsUtil.checkParams(args, 4) == true)
		{
			uint game_cash = ParamsUtil<uint>.GetValue(args[0]);
			uint game_gold = ParamsUtil<uint>.GetValue(args[1]);
			uint game_free_gold = ParamsUtil<uint>.GetValue(args[2]);
			List<NetworkManager.Item> lstItem = args[3] as List<NetworkManager.Item>;
			
			string strContent = SingletonCShap<MessageData>.Instance.GetMessage((uint)MessageData.TYPE.BUY_SUCEESS);
			// Closing the alert goes to BackGame, which resumes the flow for the item just bought.
			SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(strContent, SingletonCShap<ShopData>.Instance.GetShopItemName(BuyItemID)), BackGame);
			
		}
		
		return new NetCallback(SuccessToBuyItem);
	}
	
	void BackGame()
	{
		// For the random box this re-enters ShowPanelCharacterChange, which now finds the bought
		// item in the inventory and opens the panel.
		if (BuyItemID == (uint)GiftBoxItemData.eBOXITEM_TYPE.RANDOM)
		{
			ShowPanelCharacterChange();
		}
		else if (BuyItemID == (uint)GiftBoxItemData.eBOXITEM_TYPE.RENTAL)
		{
			EnableRental = true;
			ShowPanelCharacterRental();
		}
	}

	public void ShowPanelCharacterRental()
	{
		// With the flag set by BackGame, the rental is applied to the current player at once and
		// the flag is cleared, so the next call starts a new purchase.
		if (EnableRental == true)
		{
			CharacterManager.Player.GetComponent<Player>().OnRentalPlayer();
			EnableRental = false;
		}
		else
		{
			BuyItemID = (uint)GiftBoxItemData.eBOXITEM_TYPE.RENTAL;

            int price = SingletonCShap<ShopData>.Instance.GetShopItemPrice(BuyItemID, ShopData.SALEMETHOD.Gold);
            if (GameUsers.Instance().PlayerGameInfo.CanBuyWithGameMoney((uint)price) == false)
            {
                SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(SingletonCShap<MessageData>.Instance.GetMessage((uint)MessageData.TYPE.BUY_GOLD), BuyGameMoney, CancelAction);
                return;
            }

            string strContent = SingletonCShap<MessageData>.Instance.GetMessage((uint)MessageData.TYPE.BUY_ITEM);
            SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(string.Format(strContent, SingletonCShap<ShopData>.Instance.GetShopItemName(BuyItemID)), BuyItem, CancleToBuyItem);
		}
        ShowDeadCount(false);
	}
	
    /// <summary>
    /// Does nothing when no DeadCount object is assigned.
    /// </summary>
    public void ShowDeadCount(bool view)
    {
        if (DeadCount)
        {
            DeadCount.SetActive(view);
        }
    }

    public void ClosePanelCharacterChange()
	{
		GamePlay.Instance().IsShowChangeCharacterPanel = false;
        Panel_CharacterChange.SetActive ( false );
	}

	void ShowPanelGameFinish()
	{
		Panel_Game.SetActive(false);
		
		GameObject panel = null;
		// Only VICTORY, LOSE and FINISH select a panel. Any other result leaves panel null and the
		// next SetActive throws.
		switch (GamePlay.Instance().eResultType)
		{
		case GamePlay.RESULT_TYPE.VICTORY:
			panel = Panel_Finish;
			break;
		case GamePlay.RESULT_TYPE.LOSE:
		case GamePlay.RESULT_TYPE.FINISH:
			// In Infinity mode a loss or finish shows the fail panel; in other modes both show the
			// finish panel.
			if (GamePlay.Instance().GetCurrentGameMode() == MapData.MODE.Infinity)
				panel = Panel_Fail;
			else
				panel = Panel_Finish;
			break;
		default:
			break;
		}

		panel.SetActive(true);
		
		// The animation event is given this object and the method name SendGameEnd; a panel
		// without the component is shown but sends no result.
		FinishAnimationsEvent evt = panel.GetComponent<FinishAnimationsEvent>();
		if (evt != null)
		{
			evt.target = gameObject;
			evt.functionName = "SendGameEnd";
			evt.PlayAnimations();
		}
	}

	void SendGameEnd()
	{
		// Only LOSE reports 0; VICTORY and FINISH both report 1.
		byte nWin = (GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.LOSE) ? (byte)0 : (byte)1;
		// Skips the request when no network manager instance exists.
		if (SingletonEx<NetworkManager>.Instance != null)
		{
			SingletonEx<NetworkManager>.Instance.GameEnd(ResponseGameEnd, null, new object[] { nWin });
        }
	}

	NetCallback ResponseGameEnd(params object[] args)
	{
		// Hands the server reply to the reward panel unchanged and returns a NetCallback wrapping
		// this method.
		Reward reward = Panel_Reward_select.GetComponent<Reward>();
		if (reward != null)
		{
			reward.gameObject.SetActive(true);
			reward.ShowPanelReward(args);
		}

		return new NetCallback(ResponseGameEnd);
	}

	void ShowPanelResult()
	{
		GameObject panel = null;
		// Only Infinity and Story pick a panel; for other modes the panel stays null and
		// ShowPanelDialog shows nothing.
		switch (GamePlay.Instance().GetCurrentGameMode())
		{
		case MapData.MODE.Infinity:
			panel = Panel_Result_Infinity;
			break;
		case MapData.MODE.Story:
			panel = Panel_Result_Story;
			break;
		}

        // Outside Infinity mode the experience bar is refreshed. A level that differs from
        // PreLevel opens the level-up popup, plays its sound when a sound manager exists and tells
        // the mission manager.
        if (!GamePlay.InfinityMode)
        {
            ExpGuage.GetComponent<GUI_ProgressBarExp>().SetPlayerExp();
            uint CurLevel = GamePlay.Instance().GetPlayerLevel();

            if (GamePlay.Instance().PreLevel != CurLevel)
            {
                LevelUpPopup.SetActive(true);
                GamePlay.Instance().PreExp = 0;
                if(SceneManager.SoundManager)
                {
                    SceneManager.GetSoundManagerScript().OnLevelUpSound();
                }

				if (Singleton<MissionManager>.Instance)
                	Singleton<MissionManager>.Instance.LevelUpQuest();
            }
            else
            {
                LevelUpPopup.SetActive(false);
            }
        }

		ShowPanelDialog(panel);
	}

	void ShowPanelDialog(GameObject panel)
	{
		if (panel != null)
		{
			// The dark backdrop is shown with every result panel.
			Panel_Dark.SetActive(true);
			panel.SetActive(true);
		}
	}

    public void CloseLevelUpPopup()
    {
        LevelUpPopup.SetActive(false);
    }

	public void ShowPopup(Lobby_Home.POPUP eType)
	{
		// Each case opens one store popup and closes the other; other popup types are ignored.
		switch(eType)
		{
		case Lobby_Home.POPUP.STORE_CASH:
				Panel_Store.GetComponent<GUI_Panel_Store>().SetShowPopupGold(false);
				Panel_Store.GetComponent<GUI_Panel_Store>().SetShowPopupCash(true);
			break;
			
		case Lobby_Home.POPUP.STORE_GOLD:
				Panel_Store.GetComponent<GUI_Panel_Store>().SetShowPopupGold(true);
				Panel_Store.GetComponent<GUI_Panel_Store>().SetShowPopupCash(false);
			break;
		}
	}
	
	// The close button of the in-game gold and crystal popups: closes the one that is open.
	public void ClosePopup()
	{
		ClosePopup(Panel_Store.GetComponent<GUI_Panel_Store>().PopupCash.activeSelf ? Lobby_Home.POPUP.STORE_CASH : Lobby_Home.POPUP.STORE_GOLD);
	}

	public void ClosePopup(Lobby_Home.POPUP eType)
	{
		// Other popup types close nothing but still reach the dead-panel check below.
		switch(eType)
		{
		case Lobby_Home.POPUP.STORE_CASH:
			Panel_Store.GetComponent<GUI_Panel_Store>().SetShowPopupCash(false);
			break;
			
		case Lobby_Home.POPUP.STORE_GOLD:
			Panel_Store.GetComponent<GUI_Panel_Store>().SetShowPopupGold(false);
			break;
		}

		// Closing a store popup while the player is dying or dead brings the dead panel back,
		// unless the stage has already ended (a lost stage's reward boxes).
		bool dying = CharacterManager.Player.GetComponent<GameEntity>().IsDying;
		bool dead = CharacterManager.Player.GetComponent<GameEntity>().IsDead;
		
		if((dying || dead) && !GamePlay.Instance().ResultScene)
		{
			Singleton<GUIManager>.Instance.ShowDeadPanel();
		}
	}
}
