/*
 * A draggable in-game cheat window built with immediate-mode GUI. Start caches the "UI Root (2D)"
 * object, whose InGameUIControl handles the pause, info and close buttons. OnGUI passes
 * CheatWindow to GUI.Window on every GUI event. CheatWindow draws a grid of 100x40 buttons in four
 * rows. The buttons flip GameOption flags, call Player or Character actions, change input mode, or
 * set CurrentMapIndex before EscapeScene to switch maps. Nothing is drawn while
 * CharacterManager.Player is null.
 */
using UnityEngine;

public class CheatPanel : MonoBehaviour
{
	/// <summary>
	/// Set once in Start; the pause, info and close buttons depend on it.
	/// </summary>
	GameObject UIRoot2D = null;

	/// <summary>
	/// Holds the window position; OnGUI stores the rect GUI.Window returns, so a drag persists
	/// across frames.
	/// </summary>
	private Rect windowRect = new Rect(150, 150, 520, 240);

	// Use this for initialization
	void Start()
	{
		UIRoot2D = GameObject.Find("UI Root (2D)");
		if (UIRoot2D == null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	protected void CheatWindow(int id)
	{
		GameObject PlayerObj = CharacterManager.Player;
		// Without a player the method returns before any button or the drag area is drawn, so the
		// window body stays empty.
		if (PlayerObj == null)
		{
			return;
		}

		// Each paired button shows the flag's current state and flips it when clicked; the same
		// pattern is used for UnlimitItem and AutoFire.
		if (GameOption.NoDeadMode)
		{
			if (GUI.Button(new Rect(10, 40, 100, 40), "NoDead ON"))
			{
				GameOption.NoDeadMode = false;
			}
		}
		else
		{
			if (GUI.Button(new Rect(10, 40, 100, 40), "NoDead OFF"))
			{
				GameOption.NoDeadMode = true;
			}
		}


		if (GUI.Button(new Rect(110, 40, 100, 40), "Change Player"))
		{
			PlayerObj.GetComponent<Player>().OnChangePlayer();
		}

		if (GUI.Button(new Rect(210, 40, 100, 40), "DevScene"))
		{
			Application.LoadLevel("DevScene");
		}

		// Both labels call the same TogglePause; bPause only picks which label is shown.
		if (!GamePlay.Instance().bPause)
		{
			if (GUI.Button(new Rect(310, 40, 100, 40), "Pause"))
			{
				UIRoot2D.GetComponent<InGameUIControl>().TogglePause();
			}
		}
		else
		{
			if (GUI.Button(new Rect(310, 40, 100, 40), "Continue"))
			{
				UIRoot2D.GetComponent<InGameUIControl>().TogglePause();
			}
		}


		if (GUI.Button(new Rect(410, 40, 100, 40), "Skill"))
		{
			PlayerObj.GetComponent<Player>().OnSkill(false);
		}

		// VirtualPad and Touch both clear KeyboardMode and differ only in VirtualPadMode. That
		// mode is set before ResetInGameUI, so the reset runs with the new value in place.
		if (GameOption.KeyboardMode)
		{
			if (GUI.Button(new Rect(10, 80, 100, 40), "VirtualPad"))
			{
				GameOption.VirtualPadMode = true;
				SceneManager.GetGUIManagerScript().ResetInGameUI();
				GameOption.KeyboardMode = false;
			}
		}
		else
		{
			if (GUI.Button(new Rect(10, 80, 100, 40), "Keboard"))
			{
				GameOption.KeyboardMode = true;

				// KeyboardMode was just set to true, so the saved preference is 1.
				if (GameOption.KeyboardMode)
				{
					PlayerPrefs.SetInt("KeyboardMode", 1);
				}
				else
				{
					PlayerPrefs.SetInt("KeyboardMode", 0);
				}
			}
		}

		if (GUI.Button(new Rect(110, 80, 100, 40), "Touch"))
		{
			GameOption.VirtualPadMode = false;
			SceneManager.GetGUIManagerScript().ResetInGameUI();
			GameOption.KeyboardMode = false;
		}

		if (GUI.Button(new Rect(210, 80, 100, 40), "Change Weapon"))
		{
			// Same cycle as the scene controller: the next index wraps to 0 at 38, then is
			// recorded in the main or sub slot on both the network player and the Character.
			int weaponNum = CharacterManager.Player.GetComponent<Character>().WeaponIndex;
			weaponNum += 1;


			//MAX WEAPO NUM
			if (weaponNum >= 38) weaponNum = 0;
			CharacterManager.Player.GetComponent<Character>().SetWeapon(weaponNum, 0.5f);
			if (GamePlay.Instance().IsMainWeapon)
			{
				GameNetwork.Instance().Player.EquipWeaponIndex = weaponNum;
				CharacterManager.Player.GetComponent<Character>().MainWeaponIndex = weaponNum;
			}
			else
			{
				GameNetwork.Instance().Player.EquipSubWeaponIndex = weaponNum;
				CharacterManager.Player.GetComponent<Character>().SubWeaponIndex = weaponNum;
			}
			GamePlay.Instance().IsChangingWeapon = true;
			SoundManager.Instance.OnChangeWeaponSound(null);

		}

		if (GameOption.UnlimitItem)
		{
			if (GUI.Button(new Rect(310, 80, 100, 40), "Normal Item"))
			{
				GameOption.UnlimitItem = false;
			}
		}
		else
		{
			if (GUI.Button(new Rect(310, 80, 100, 40), "Infinite Item"))
			{
				GameOption.UnlimitItem = true;
			}
		}

		if (GUI.Button(new Rect(410, 80, 100, 40), "Revival"))
		{
			PlayerObj.GetComponent<Player>().OnRevival();
		}

		// MAP Change

		if (GUI.Button(new Rect(10, 120, 100, 40), "UJU PLANET"))
		{
			// Each map button sets only the index and then calls EscapeScene.
			GamePlay.Instance().CurrentMapIndex = 10000001;
			SceneManager.GetGUIManagerScript().EscapeScene();

		}

		if (GUI.Button(new Rect(110, 120, 100, 40), "VINE LOG"))
		{
			GamePlay.Instance().CurrentMapIndex = 110001;
			SceneManager.GetGUIManagerScript().EscapeScene();
		}

		if (GUI.Button(new Rect(210, 120, 100, 40), "ICE WORLD"))
		{
			GamePlay.Instance().CurrentMapIndex = 210004;
			SceneManager.GetGUIManagerScript().EscapeScene();
		}

		if (GUI.Button(new Rect(310, 120, 100, 40), "SUB MARINE"))
		{
			GamePlay.Instance().CurrentMapIndex = 310007;
			SceneManager.GetGUIManagerScript().EscapeScene();
		}

		if (GUI.Button(new Rect(410, 120, 100, 40), "NPG RES"))
		{
			GamePlay.Instance().CurrentMapIndex = 410010;
			SceneManager.GetGUIManagerScript().EscapeScene();
		}			

		if (GUI.Button(new Rect(10, 160, 100, 40), "Air Attack"))
		{
			SceneManager.GetItemManagerScript().StartAirAttack(0);
		}


		if (GameOption.AutoFire)
		{
			if (GUI.Button(new Rect(110, 160, 100, 40), "AutoFire ON"))
			{
				GameOption.AutoFire = false;
			}
		}
		else
		{
			if (GUI.Button(new Rect(110, 160, 100, 40), "AutoFire OFF"))
			{
				GameOption.AutoFire = true;
			}
		}

		if (GUI.Button(new Rect(210, 160, 100, 40), "Dead"))
		{
			// Applies 1000 damage through the character's normal OnDamage path rather than setting
			// a state directly.
			CharacterManager.Player.GetComponent<Character>().OnDamage(1000);
		}


		if (GUI.Button(new Rect(310, 160, 100, 40), "GameInfo"))
		{
			UIRoot2D.GetComponent<InGameUIControl>().ToggleInfoPanel();
		}

		if (GUI.Button(new Rect(410, 160, 100, 40), "Close"))
		{
			UIRoot2D.GetComponent<InGameUIControl>().ToggleCheatPanel();
		}

		// Only the top 20-pixel strip starts a drag; the 10000 width covers any window width. It
		// comes last so the buttons above take their clicks first.
		GUI.DragWindow(new Rect(0, 0, 10000, 20));

	}

	void OnGUI()
	{
		/*
		// 윈도우를 생성
		// 인수는
		// windowId(int), 창위치(Rect), 처리함수(함수), text(string)
		*/
		windowRect = GUI.Window(0, windowRect, CheatWindow, "Cheat Window");

	}

}
