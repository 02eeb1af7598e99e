/*
 * Handles in-game NGUI button events for one button whose behaviour is chosen by the integer
 * ButtonType, either a BTN_INDEX value or a raw code. Update keeps the character-change item
 * sprites in step with the inventory and closes the help popup on a touch or mouse press. OnPress
 * and OnClick both pass CheckEnable first, which also caches the player object they use. OnClick
 * then splits into always-available buttons, pause-menu buttons, result-screen navigation, death
 * choices and normal play actions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

// GUI와 오브젝트에 할당된 버튼
public class GUI_Btn_InGame : MonoBehaviour {

	/// <summary>
	/// Values count up from the explicit starts, so REVIVAL is 9, EXIT is 16, HPDRINK is 20 and
	/// CALL_FRIEND is 28; codes 0 to 7, 17 and 18 are not named here and are matched as plain
	/// numbers.
	/// </summary>
	public enum BTN_INDEX { CHANGE=8, REVIVAL, GO_LOBBY, GO_STORE, GO_WEAPON, GO_MERCENARY, CONTINUE, HOME, EXIT, FIRE=19, HPDRINK, RENTAL, TOUCH, CLOSE_POPUP, SELECT_STORY, DEAD_FINISH, CHEAT_WINDOW, AUTO_FIRE, CALL_FRIEND};
	
	
	/// <summary>
	/// Compared against BTN_INDEX values or raw codes; a value that matches no branch leaves the
	/// button without effect.
	/// </summary>
	public int ButtonType;
	public GameObject Background;

	GameObject UIRoot2D;
	/// <summary>
	/// Cached by CheckEnable; OnPress and OnClick read it only after that check succeeds.
	/// </summary>
	GameObject Player;
	
	public GameObject HaveItemSprite;
	public GameObject NoHaveItemSprite;
	
	void Start () {

		UIRoot2D = GameObject.Find("UI Root (2D)");
		if (UIRoot2D == null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}
	}
	
	
	
	void Update()
	{
		if (ButtonType == (int)BTN_INDEX.CHANGE)
		{
			if (HaveItemSprite && NoHaveItemSprite )
			{
				// A count of 1 or more shows HaveItemSprite and hides NoHaveItemSprite; a count of
				// 0 does the reverse.
				if( SingletonCShap<GameInven>.Instance.GetChangeCharItemCount() > 0 )
				{
					HaveItemSprite.SetActive(true);
					NoHaveItemSprite.SetActive(false);
				}
				else
				{
					HaveItemSprite.SetActive(false);
					NoHaveItemSprite.SetActive(true);
				}
			}
		}


		if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME)
		{
			// Every instance of this component runs this check, so any touch on mobile or a held
			// left mouse button closes the help popup; CloseHelp relies on UIRoot2D having been
			// found in Start.
			if( GamePlay.HelpPopup )
			{
				if (GameOption.Mobile)
				{
					if( Input.touchCount > 0 )
						UIRoot2D.GetComponent<HelpPopup>().CloseHelp();
				}
				else
				{
					if (Input.GetMouseButton(0))
						UIRoot2D.GetComponent<HelpPopup>().CloseHelp();
				}
			}
		}
	}
	

	/// <summary>
	/// Returns false unless the game is playing and the player, GUI manager, item manager and UI
	/// root all exist; on the way it refreshes Player from CharacterManager.
	/// </summary>
	bool CheckEnable()
	{
		if( GamePlay.Instance().IsGamePlaying == false )
			return false;


		Player = CharacterManager.Player;
		if (Player == null)
			return false;

		if (SceneManager.GUIManager == null)
			return false;

		if (SceneManager.ItemManager == null)
			return false;

		if (UIRoot2D == null)
			return false;
		
		return true;
	}


	void OnPress()
	{
		if (CheckEnable() == false)
			return;

		bool IsDying = Player.GetComponent<GameEntity>().IsDying;
		if (IsDying == true)
		{
			return;
		}


		// Code 17 starts a roll; FIRE starts firing here, and the FIRE branch of OnClick calls
		// OnFire(false) and clears AutoFire.
		if (ButtonType == 17)
		{
			Player.GetComponent<Player>().OnRolling(true);
		}
		else if (ButtonType == (int)BTN_INDEX.FIRE)
		{
			Player.GetComponent<Player>().OnFire(true);
		}
	}




	void ToggleAutoFire()
	{
		// IsAttackMode takes the new AutoFire value, so both flags are equal after each toggle.
		GameOption.AutoFire = !GameOption.AutoFire;
		GamePlay.IsAttackMode = GameOption.AutoFire;
	}


	void OnClick()
	{
		if( CheckEnable() == false )
			return;

		// These five buttons are handled before the pause and death checks, so they also work
		// while paused or dying.
		if (ButtonType == (int)BTN_INDEX.CHEAT_WINDOW)
		{
			UIRoot2D.GetComponent<InGameUIControl>().ToggleCheatPanel();
			return;
		}
		else if( ButtonType == (int)BTN_INDEX.CLOSE_POPUP )
		{
			UIRoot2D.GetComponent<InGameUIControl>().CloseLevelUpPopup();
			return;
		}
		else if( ButtonType == (int)BTN_INDEX.SELECT_STORY )
		{
			SceneManager.GetGUIManagerScript().LoadLobbyStoryMode();
			return;
		}
		else if( ButtonType == (int)BTN_INDEX.AUTO_FIRE )
		{
			ToggleAutoFire();
			return;
		}
		else if( ButtonType == (int)BTN_INDEX.CALL_FRIEND )
		{
			Singleton<CharacterManager>.Instance.CallFriend();
			return;
		}


		// While paused only CONTINUE, HOME and EXIT respond; other codes match no case and do
		// nothing.
		if (GamePlay.Instance().bPause == true)
		{
			switch (ButtonType)
			{
			case (int)BTN_INDEX.CONTINUE:
				UIRoot2D.GetComponent<InGameUIControl>().TogglePausePanel();
				break;

			case (int)BTN_INDEX.HOME:
				UIRoot2D.GetComponent<InGameUIControl>().TogglePausePanel();
				SceneManager.GetGUIManagerScript().LoadLobby();
				break;

			// Disposes each ProcessThread object of the current process and then kills the
			// process, so no code after this runs.
			case (int)BTN_INDEX.EXIT:
                // 종료 처리
                IEnumerator enumerator = Process.GetCurrentProcess().Threads.GetEnumerator();
                while (enumerator.MoveNext())
                    ((ProcessThread)enumerator.Current).Dispose();
                
                Process.GetCurrentProcess().Kill();
				break;
			}	
		}
		else
		{
			// Navigation buttons act only after a result is set and while their Background object
			// is active.
			if (GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NONE && Background != null && Background.activeSelf == true)
			{
				if (ButtonType == (int)BTN_INDEX.GO_LOBBY)
				{
					SceneManager.GetGUIManagerScript().LoadLobby();
				}
				else if (ButtonType == (int)BTN_INDEX.GO_STORE)
				{
					SceneManager.GetGUIManagerScript().LoadLobbyStore();
				}
				else if (ButtonType == (int)BTN_INDEX.GO_WEAPON)
				{
					SceneManager.GetGUIManagerScript().LoadWeaponUpgrade();
				}
				else if (ButtonType == (int)BTN_INDEX.GO_MERCENARY)
				{
					SceneManager.GetGUIManagerScript().LoadMercenaryPickup();
				}
			}

			bool IsDying = Player.GetComponent<GameEntity>().IsDying;
			if (IsDying == true)
			{
				// Death choices apply only before a result is set and while their Background is
				// shown; each one sets IsShowDeadPanel false and UseDeadItem true.
				if (GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.NONE && Background != null && Background.activeSelf == true)
				{
					if (ButtonType == (int)BTN_INDEX.CHANGE)
					{
						UIRoot2D.GetComponent<InGameUIControl>().ShowPanelCharacterChange();
						GamePlay.Instance().IsShowDeadPanel = false;		// 부활창으로 넘어간뒤 보스창은 다신 안출력
						GamePlay.Instance().UseDeadItem = true;
					}
					if (ButtonType == (int)BTN_INDEX.RENTAL)
					{
						UIRoot2D.GetComponent<InGameUIControl>().ShowPanelCharacterRental();
						GamePlay.Instance().IsShowDeadPanel = false;		// 부활창으로 넘어간뒤 보스창은 다신 안출력
						GamePlay.Instance().UseDeadItem = true;
					}
					else if (ButtonType == (int)BTN_INDEX.DEAD_FINISH)
					{
						GamePlay.Instance().IsShowDeadPanel = false;		// 부활창으로 넘어간뒤 보스창은 다신 안출력
						GamePlay.Instance().UseDeadItem = true;
						Singleton<GUIManager>.Instance.GameOver();
					}

				}
			}
			else
			{
				// Normal-play actions use raw codes 0 to 7 and 18 plus FIRE and HPDRINK; codes 3
				// and 18 do nothing.
				switch (ButtonType)
				{
				case 0:
					Player.GetComponent<Player>().OnSkill(true);
					break;

				case 1:
					if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
					{
						Singleton<TutorialScene>.Instance.ChangeWeapon();
					}
					else
					{
						Player.GetComponent<Character>().ChangeWeapon();
					}
					break;

				case 2:
					// Outside virtual-pad mode the player is stopped before MoaArmageddon runs.
					if (GameOption.VirtualPadMode == false)
					{
						Player.GetComponent<Player>().SetStop();
					}
					SceneManager.GetItemManagerScript().MoaArmageddon();
					break;

				case 3:
					break;

				case 4:
					// 용병 무적효과
					Player.GetComponent<Player>().StartProtectMode(10.0f);
					break;

				case 5:
					// Codes 5 to 7 change pad options and then call ResetInGameUI; code 5 leaves
					// LeftPad unchanged.
					GameOption.VirtualPadMode = false;
					SceneManager.GetGUIManagerScript().ResetInGameUI();
					break;

				case 6:
					// Both branches end with VirtualPadMode and LeftPad set to true.
					if (GameOption.VirtualPadMode == true)
					{
						GameOption.LeftPad = true;
					}
					else
					{
						GameOption.VirtualPadMode = true;
						GameOption.LeftPad = true;
					}
					SceneManager.GetGUIManagerScript().ResetInGameUI();
					break;

				case 7:
					GameOption.LeftPad = false;
					SceneManager.GetGUIManagerScript().ResetInGameUI();
					break;

				case 18:
					break;

				case (int)BTN_INDEX.FIRE:
					Player.GetComponent<Player>().OnFire(false);
					GameOption.AutoFire = false;
					break;

				case (int)BTN_INDEX.HPDRINK:
					if (SceneManager.ItemManager)
					{
						SceneManager.GetItemManagerScript().OnHPDrink();
					}
					break;
				}
			}
		}

	}
}
