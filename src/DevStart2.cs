/*
 * Provides a development start screen built on Unity's immediate-mode GUI. Start restores the last
 * saved choices from PlayerPrefs, and OnGUI redraws five draggable windows plus a column of option
 * toggles and scene buttons on every GUI event. The window callbacks mostly edit this component's
 * private fields. The exceptions are the cheat window and the companion buttons, which write
 * straight into GameUsers and GamePlay state. SaveOption writes part of the fields back to
 * PlayerPrefs, and ApplyOption copies them into GamePlay, GameNetwork and GameOption; each scene
 * button calls ApplyOption before loading its scene, so edits reach the game only through that
 * path.
 */
using UnityEngine;

public class DevStart2 : MonoBehaviour {

	private int playerIdx;

	/// <summary>
	/// Round count used outside Infinity Mode. Its Setting window slider keeps it between 1 and 20,
	/// and ApplyOption hands it to DevFinalRoundCount.
	/// </summary>
	private uint FinalRoundCnt = 20;
	/// <summary>
	/// Round count used in Infinity Mode, 1 to 100 by its slider. ApplyOption sends it to
	/// FinalRoundCount instead of the normal count.
	/// </summary>
	private uint InfinityFinalRoundCnt = 100;
	/// <summary>
	/// Number of filled companion slots, kept in step with FriendName by AddFriend and
	/// RemoveFriend. FriendWindow compares it against 2 to decide whether a button adds or removes.
	/// </summary>
	private int FriendCnt;
	private float ItemPopRate = 1.0f;

	private int WeaponLevel = 1;
	private int MoveSpeedLevel = 1;


	private uint StartRound = 1;

	/// <summary>
	/// Map level and grade are zero-based, 0 to 2 each by their sliders. Together with
	/// SelectMapIndex they pick an entry of MapIDArray in SetMapIndex.
	/// </summary>
	private int MapLevel = 1 - 1;
	private int MapGrade = 1 - 1;

	/// <summary>
	/// Armor and vehicle indices start at -1, and their sliders include -1. ApplyOption passes them
	/// on whatever the Game Option toggle says.
	/// </summary>
	private int ArmorIndex = -1;
	private int VehicleIndex = -1;

	/// <summary>
	/// Four entries, all shown by the Friend window labels. AddFriend and RemoveFriend only touch
	/// the first two, which mirror GamePlay's first two SubChar slots.
	/// </summary>
	private string[] FriendName;
	

	private string playerName = "Keroro";
	private string MapName;
	private string[] MapNameArray;
	private uint[] MapIDArray;
	/// <summary>
	/// Map id handed to GamePlay.CurrentMapIndex outside Infinity Mode. SetMapIndex recomputes it
	/// each time the Map window draws.
	/// </summary>
	private uint StartMapID = 110001;

	private int SelectMapIndex;
	
	/// <summary>
	/// Master toggle. While it is false, the other option toggles are drawn disabled and
	/// ApplyOption skips its block of game options except the main character.
	/// </summary>
	private bool allOptions = true;
	private bool NoDeadMode = true;
	private bool AutoAttack = true;
	private bool AutoAttackFriend = true;
	private bool cameraRotation = false;
	private bool CameraScript =  false;
	private bool BGMPlay = true;
	private bool FxSoundPlay = true;
	private bool NoMob = false;
	private bool DefenceMode = false;
	private bool ActiveTimeOut = false;

	private bool VirtualPad = true;
	private bool KeyboardMode = true;

	private bool UnlimitItem = true;
	private bool InfinityMode = false;

	private int MainWeaponIdx;
	private int SubWeaponIdx;

	private float RageInc = 1.0f;

    private uint UserLevel = 1;
	private uint MercenaryLevel = 1;

	/// <summary>
	/// GUI.Window returns each rectangle on every pass and it is stored back here, which keeps a
	/// dragged window where it was left.
	/// </summary>
	private Rect windowRect0 = new Rect(40, 40, 520, 240);
	private Rect windowRect1 = new Rect(80, 80, 520, 240);
	private Rect windowRect2 = new Rect(120, 120, 520, 140);
	private Rect windowRect3 = new Rect(160, 160, 520, 140);
	private Rect windowRect4 = new Rect(20, 20, 200, 460);
	

	// Use this for initialization
	void Start () {

		GameOption.SetScreenAspectRatio();
       
		GameNetwork.Instance().InitNetwork();


		// FriendName, MapNameArray and MapIDArray start null; FriendWindow and SetMapIndex index
		// them on every GUI pass.
		FriendName = new string[4];
		MapNameArray = new string[] {"UjuPlanet", "Vine_log", "IceWorld", "SubMarine", "Npg_Residence", "Mystery"};
		// Forty-five ids in groups of three. SetMapIndex reads them as nine per map index, three
		// per grade and one per level.
		MapIDArray = new uint[] { 	110001, 120002, 130003,
									210004, 220005, 230006,
									310007, 320008, 330009,

									410010, 420011, 430012,
									510013, 520014, 530015,
									610016, 620017, 630018,

									710019, 720020, 730021,
									810022, 820023, 830024,
									910025, 920026, 930027,

									1010028, 1020029, 1030030,
									1110031, 1120032, 1130033,
									1210034, 1220035, 1230036,

									1310037, 1320038, 1330039,
									1410040, 1420041, 1430042,
									1510043, 1520044, 1530045
							  };
		
		MapName = MapNameArray[SelectMapIndex];
		
		// Load Option Value
		GameOption.DevUI = true;

		// PlayerPrefs getters return 0, 0f or an empty string for keys never saved, so on a first
		// run these reads replace the field initializers with those values. Only the two levels
		// below are mapped back from 0 to 1.
		playerIdx = PlayerPrefs.GetInt("Player");
		playerName = PlayerPrefs.GetString("playerName");

		StartRound = (uint)PlayerPrefs.GetInt("StartRound");

		MapName = PlayerPrefs.GetString("MapName");
		SelectMapIndex = PlayerPrefs.GetInt("SelectMapIndex");
		MapLevel = PlayerPrefs.GetInt("MapLevel");
		MapGrade = PlayerPrefs.GetInt("MapGrade");

		MainWeaponIdx = PlayerPrefs.GetInt("MainWeaponIdx");
		SubWeaponIdx = PlayerPrefs.GetInt("SubWeaponIdx");

		ItemPopRate = PlayerPrefs.GetFloat("ItemPopRate");

		RageInc = PlayerPrefs.GetFloat("RageInc");
		
		UserLevel = (uint)PlayerPrefs.GetInt("UserLevel");
		if (UserLevel == 0)
			UserLevel = 1;

		MercenaryLevel = (uint)PlayerPrefs.GetInt("MercenaryLevel");
		if (MercenaryLevel == 0)
			MercenaryLevel = 1;

		// SaveOption stores this as 1 or 0, and any nonzero value turns Infinity Mode on.
		int infinityModeOn = PlayerPrefs.GetInt("InfinityMode");
		if (infinityModeOn == 0)
			InfinityMode = false;
		else
			InfinityMode = true;
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Fills the first free companion slot of two. A slot counts as free when its CharType is -1
	/// and it does not already hold this name. At most one slot is filled per call. If no slot
	/// qualifies, nothing changes and FriendCnt stays the same. A name already set is removed
	/// instead, so its button toggles it.
	/// </summary>
	void AddFriend(string name, int type)
	{
		// Checked before the slot loop, so a second press of a name already held clears it. With
		// FriendCnt at 1 and the name in slot 0, this path removes it and FriendCnt drops to 0.
		if (FriendName[0] == name || FriendName[1] == name) {
			RemoveFriend(name);
			return;
		}
		// Example: with both slots free, adding A fills slot 0 (FriendCnt 1) and adding B fills
		// slot 1 (FriendCnt 2). Freedom is read from GamePlay's SubChar, not from FriendName, so a
		// SubChar whose CharType is not -1 is skipped even when FriendName has no entry for it.
		for (int i = 0; i < 2; ++i) {

			int charType = GamePlay.Instance().SubChar[i].CharType;

			if (charType == -1 && FriendName[i] != name) {
				GamePlay.Instance().SubChar[i].CharType = type;
				GamePlay.Instance().SubChar[i].Name = name;
				GamePlay.Instance().SubChar[i].Grade = 3;
				GamePlay.Instance().SubChar[i].Level = 1;

				FriendName[i] = name;

				++FriendCnt;
				// The break keeps one name from filling both free slots.
				break;
			}
		}
	}

	/// <summary>
	/// Frees every slot holding the name. Setting CharType back to -1 is what lets AddFriend reuse
	/// the slot, and FriendCnt drops once per match. The SubChar's Name, Grade and Level are left
	/// as they were.
	/// </summary>
	void RemoveFriend(string name)
	{
		for (int i = 0; i < 2; ++i) {
			if (FriendName[i] == name) {
				GamePlay.Instance().SubChar[i].CharType = -1;
				--FriendCnt;

				FriendName[i] = null;
			}
		}
	}


	/// <summary>
	/// Each button sets the main character index and its display name together. ApplyOption passes
	/// the index as MainCharType, and SaveOption stores both. Buttons are laid out five per
	/// 40-pixel row.
	/// </summary>
	void PlayerWindow(int id)
	{
		GUI.Label(new Rect(20, 30, 100, 20), "Player : " + playerName);

		if (GUI.Button(new Rect(20, 60, 80, 40), "Keroro")) {
			playerIdx = 0;
			playerName = "Keroro";
		}
		
		if (GUI.Button(new Rect(120, 60, 80, 40), "Giroro")) {
			playerIdx = 1;
			playerName = "Giroro";
		}

		if (GUI.Button(new Rect(220, 60, 80, 40), "Tamama")) {
			playerIdx = 2;
			playerName = "Tamama";
		}
		
		if (GUI.Button(new Rect(320, 60, 80, 40), "Kururu")) {
			playerIdx = 3;
			playerName = "Kururu";
		}

		if (GUI.Button(new Rect(420, 60, 80, 40), "Dororo")) {
			playerIdx = 4;
			playerName = "Dororo";
		}

		if (GUI.Button(new Rect(20, 100, 80, 40), "Surara")) {
			playerIdx = 5;
			playerName = "Surara";
		}
		
		if (GUI.Button(new Rect(120, 100, 80, 40), "Garuru")) {
			playerIdx = 6;
			playerName = "Garuru";
		}

		if (GUI.Button(new Rect(220, 100, 80, 40), "Zirara")) {
			playerIdx = 7;
			playerName = "Zirara";
		}

		if (GUI.Button(new Rect(320, 100, 80, 40), "Darkkiruru")) {
			playerIdx = 8;
			playerName = "Darkkiruru";
		}

		if (GUI.Button(new Rect(420, 100, 80, 40), "Zoruru")) {
			playerIdx = 9;
			playerName = "Zoruru";
		}


		if (GUI.Button(new Rect(20, 140, 80, 40), "Tororo")) {
			playerIdx = 10;
			playerName = "Tororo";
		}
		
		if (GUI.Button(new Rect(120, 140, 80, 40), "Taruru")) {
			playerIdx = 11;
			playerName = "Taruru";
		}

		if (GUI.Button(new Rect(220, 140, 80, 40), "Kagege")) {
			playerIdx = 12;
			playerName = "Kagege";
		}

		if (GUI.Button(new Rect(320, 140, 80, 40), "Robobo")) {
			playerIdx = 13;
			playerName = "Robobo";
		}

		if (GUI.Button(new Rect(420, 140, 80, 40), "Pururu")) {
			playerIdx = 14;
			playerName = "Pururu";
		}

		if (GUI.Button(new Rect(20, 180, 80, 40), "Kiruru")) {
			playerIdx = 15;
			playerName = "Kiruru";
		}
		
		if (GUI.Button(new Rect(120, 180, 80, 40), "Terara")) {
			playerIdx = 16;
			playerName = "Terara";
		}

		if (GUI.Button(new Rect(220, 180, 80, 40), "DarkKeroro")) {
			playerIdx = 17;
			playerName = "DarkKeroro";
		}

		// Only the top 20 pixels, the title strip, act as the drag handle; every window here ends
		// with the same call.
		GUI.DragWindow( new Rect(0f,0f, 10000f, 20f) );
	}

	/// <summary>
	/// Each button sends a fixed name and character type. Below two companions the press goes to
	/// AddFriend, which adds or toggles off. At two it goes to RemoveFriend, so only a name already
	/// in a slot reacts and any other press does nothing. Null entries concatenate into the labels
	/// as empty text.
	/// </summary>
	void FriendWindow(int id)
	{
		int y = 60;

		GUI.Label(new Rect(20, y - 30, 120, 20), "Friend1: " + FriendName[0]);
		GUI.Label(new Rect(140, y - 30, 120, 20), "Friend2: " + FriendName[1]);
		GUI.Label(new Rect(260, y - 30, 120, 20), "Friend3: " + FriendName[2]);
		GUI.Label(new Rect(380, y - 30, 120, 20), "Friend4: " + FriendName[3]);
		
		if (GUI.Button(new Rect(20, y, 80, 40), "Keroro")) {
			if (FriendCnt < 2) {
				AddFriend("Keroro", 0);
			} else {
				RemoveFriend("Keroro");
			}
		}
		
		if (GUI.Button(new Rect(120, y, 80, 40), "Giroro")) {
			if (FriendCnt < 2) {
				AddFriend("Giroro", 1);
			} else {
				RemoveFriend("Giroro");
			}
		}
		
		if (GUI.Button(new Rect(220, y, 80, 40), "Tamama")) {
			if (FriendCnt < 2) {
				AddFriend("Tamama", 2);
			} else {
				RemoveFriend("Tamama");
			}
		}
		
		if (GUI.Button(new Rect(320, y, 80, 40), "Kururu")) {
			if (FriendCnt < 2) {
				AddFriend("Kururu", 3);
			} else {
				RemoveFriend("Kururu");
			}
		}

		if (GUI.Button(new Rect(420, y, 80, 40), "Dororo")) {
			if (FriendCnt < 2) {
				AddFriend("Dororo", 4);
			} else {
				RemoveFriend("Dororo");
			}
		}

		if (GUI.Button(new Rect(20, y + 40, 80, 40), "Surara")) {
			if (FriendCnt < 2) {
				AddFriend("Surara", 5);
			} else {
				RemoveFriend("Surara");
			}
		}
		
		if (GUI.Button(new Rect(120, y + 40, 80, 40), "Garuru")) {
			if (FriendCnt < 2) {
				AddFriend("Garuru", 6);
			} else {
				RemoveFriend("Garuru");
			}
		}

		if (GUI.Button(new Rect(220, y + 40, 80, 40), "Zirara")) {
			if (FriendCnt < 2) {
				AddFriend("Zirara", 7);
			} else {
				RemoveFriend("Zirara");
			}
		}

		if (GUI.Button(new Rect(320, y + 40, 80, 40), "Darkkiruru")) {
			if (FriendCnt < 2) {
				AddFriend("Darkkiruru", 8);
			} else {
				RemoveFriend("Darkkiruru");
			}
		}

		if (GUI.Button(new Rect(420, y + 40, 80, 40), "Zoruru")) {
			if (FriendCnt < 2) {
				AddFriend("Zoruru", 9);
			} else {
				RemoveFriend("Zoruru");
			}
		}

		if (GUI.Button(new Rect(20, y + 80, 80, 40), "Tororo")) {
			if (FriendCnt < 2) {
					AddFriend("Tororo", 10);
			} else {
				RemoveFriend("Tororo");
			}
		}
		
		if (GUI.Button(new Rect(120, y + 80, 80, 40), "Taruru")) {
			if (FriendCnt < 2) {
				AddFriend("Taruru", 11);
			} else {
				RemoveFriend("Taruru");
			}
		}

		if (GUI.Button(new Rect(220, y + 80, 80, 40), "Kagege")) {
			if (FriendCnt < 2) {
				AddFriend("Kagege", 12);
			} else {
				RemoveFriend("Kagege");
			}
		}

		if (GUI.Button(new Rect(320, y + 80, 80, 40), "Robobo")) {
			if (FriendCnt < 2) {
				AddFriend("Robobo", 13);
			} else {
				RemoveFriend("Robobo");
			}
		}

		if (GUI.Button(new Rect(420, y + 80, 80, 40), "Pururu")) {
			if (FriendCnt < 2) {
				AddFriend("Pururu", 14);
			} else {
				RemoveFriend("Pururu");
			}
		}

		if (GUI.Button(new Rect(20, y + 120, 80, 40), "Kiruru")) {
			if (FriendCnt < 2) {
				AddFriend("Kiruru", 15);
			} else {
				RemoveFriend("Kiruru");
			}
		}
		
		if (GUI.Button(new Rect(120, y + 120, 80, 40), "Terara")) {
			if (FriendCnt < 2) {
				AddFriend("Terara", 16);
			} else {
				RemoveFriend("Terara");
			}
		}

		if (GUI.Button(new Rect(220, y + 120, 80, 40), "DarkKeroro")) {
			if (FriendCnt < 2) {
				AddFriend("DarkKeroro", 17);
			} else {
				RemoveFriend("DarkKeroro");
			}
		}

		GUI.DragWindow( new Rect(0f,0f, 10000f, 20f) );
	}
	
	/// <summary>
	/// The grade and level sliders are disabled in Infinity Mode, where ApplyOption does not use
	/// StartMapID. SetMapIndex runs after each slider on every pass, so StartMapID follows them,
	/// but a map button pressed later in the same pass reaches StartMapID only on the next GUI
	/// event.
	/// </summary>
	void MapWindow(int id)
	{
		int y = 40;

		GUI.Label(new Rect(20, y, 200, 20), "Map : " + MapName);


		GUI.enabled = !InfinityMode;
		GUI.Label(new Rect(200, y, 200, 20), "Map Grade : " + MapGrade);
        float curValue = GUI.HorizontalSlider(new Rect(200, y + 20, 100, 30), MapGrade, 0f, 2f);
        // The float result is truncated, so 1.9 becomes 1, and grade 2 is reached only at the
        // right end of the track.
        MapGrade = (int)curValue;
        SetMapIndex();
		GUI.enabled = true;

		GUI.enabled = !InfinityMode;
		GUI.Label(new Rect(400, y, 200, 20), "Map Level : " + MapLevel);
        curValue = GUI.HorizontalSlider(new Rect(400, y + 20, 100, 30), MapLevel, 0f, 2f);
        MapLevel = (int)curValue;
		SetMapIndex();
		GUI.enabled = true;


		// These buttons cover map indices 0 to 4. With nine ids per map, index 4 at grade 2 and
		// level 2 gives 4*9 + 2*3 + 2 = 44, the last entry of MapIDArray.
		if (GUI.Button(new Rect(20, y + 40, 80, 40), "UjuPlanet")) {
			SelectMapIndex = 0;
			MapName = "UjuPlanet";
		}
		
		if (GUI.Button(new Rect(120, y + 40, 80, 40), "Vine_log")) {
			SelectMapIndex = 1;
			MapName = "Vine_log";
		}

		if (GUI.Button(new Rect(220, y + 40, 80, 40), "IceWorld")) {
			SelectMapIndex = 2;
			MapName = "IceWorld";
		}
		
		if (GUI.Button(new Rect(320, y + 40, 80, 40), "SubMarine")) {
			SelectMapIndex = 3;
			MapName = "SubMarine";
		}
		
		if (GUI.Button(new Rect(420, y + 40, 80, 40), "Npg_Residence")){
			SelectMapIndex = 4;
			MapName = "Npg_Residence";
		}
	
		GUI.DragWindow( new Rect(0f,0f, 10000f, 20f) );
	}

	/// <summary>
	/// Crystal and gold are read from and written back to GameUsers' PlayerGameInfo on each pass,
	/// so the sliders edit the game's values directly rather than a local copy. The level sliders
	/// only set fields here. UserLevel and MercenaryLevel reach GamePlay as cheat levels in
	/// ApplyOption and are saved by SaveOption.
	/// </summary>
	void CheatWindow(int id)
	{
		int x_pos = 20;
		int y_pos = 20;

		uint nCrystal = GameUsers.Instance().PlayerGameInfo.Crystal;
		GUI.Label(new Rect(x_pos, y_pos, 200, 20), "Crystal : " + nCrystal);
        float curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 20, 200, 30), nCrystal, 10f, 1000f);
        GameUsers.Instance().PlayerGameInfo.Crystal = (uint)curValue;

		GUI.Label(new Rect(x_pos, y_pos + 40, 200, 20), "Weapon Level : " + WeaponLevel);
		curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 65, 100, 30), WeaponLevel, 1f, 10f);
		WeaponLevel = (int)curValue;



		GUI.Label(new Rect(x_pos, y_pos + 80, 200, 20), "User Level : " + UserLevel);
		curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 105, 100, 30), UserLevel, 1, 30f);
        UserLevel = (uint)curValue;


		uint money = GameUsers.Instance().PlayerGameInfo.GameMoney;
		GUI.Label(new Rect(x_pos + 250, y_pos, 200, 20), "Gold : " + money);
        curValue = GUI.HorizontalSlider(new Rect(x_pos + 250, y_pos + 20, 200, 30), money, 100f, 1000000f);
        // The float-to-uint cast truncates, so gold moves in whole units within the 100 to
        // 1,000,000 range of its slider.
        GameUsers.Instance().PlayerGameInfo.GameMoney = (uint)curValue;

		GUI.Label(new Rect(x_pos + 250, y_pos + 40, 200, 20), "Move Speed Level : " + MoveSpeedLevel);
		curValue = GUI.HorizontalSlider(new Rect(x_pos + 250, y_pos + 60, 100, 30), MoveSpeedLevel, 1, 10);
		MoveSpeedLevel = (int)curValue;

		
		GUI.Label(new Rect(x_pos + 250, y_pos + 80, 200, 20), "Mercenary Level : " + MercenaryLevel);
		curValue = GUI.HorizontalSlider(new Rect(x_pos + 250, y_pos + 100, 100, 30), MercenaryLevel, 1, 10f);
        MercenaryLevel = (uint)curValue;
		
		
		GUI.DragWindow( new Rect(0f,0f, 10000f, 20f) );
	}

	/// <summary>
	/// Each label is built from the value before its slider runs, so a drag shows in the label on
	/// the next pass.
	/// </summary>
	void SettingWindow(int id)
	{
		int x_pos = 20;
		int y_pos = 20;
		GUI.Label(new Rect(x_pos, y_pos, 200, 20), "Item Pop Rate : " + ItemPopRate);
        float curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 25, 100, 30), ItemPopRate, 0f, 10f);
        ItemPopRate = curValue;


		GUI.enabled = !InfinityMode;
		GUI.Label(new Rect(x_pos, y_pos + 40, 200, 20), "Start Round : " + StartRound);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 65, 100, 30), StartRound, 1f, 20f);
        // While Infinity Mode is on, this slider is disabled and its result is discarded, so the
        // infinity slider below is the only writer of StartRound.
        if (!InfinityMode)
            StartRound = (uint)curValue;

		GUI.Label(new Rect(x_pos, y_pos + 80, 200, 20), "Round Count : " + FinalRoundCnt);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 105, 100, 30), FinalRoundCnt, 1f, 20f);
        FinalRoundCnt = (uint)curValue;
		GUI.enabled = true;




		string strWeapon;
		// -1 is the None choice; any other value indexes WeaponData's WeaponNameArray.
		if (MainWeaponIdx == -1)
			strWeapon = "None";
		else
			strWeapon = WeaponData.Instance().WeaponNameArray[MainWeaponIdx];
		

		GUI.Label(new Rect(x_pos, y_pos + 120, 200, 20), "Weapon 1 : " + strWeapon);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 145, 100, 30), MainWeaponIdx, -1, 30f);
        // Truncation goes toward zero, so slider values from -0.99 to 0.99 all become 0 and -1 is
        // reached only at the very left of the track. The same holds for the second weapon, armor
        // and vehicle sliders.
        MainWeaponIdx = (int)curValue;


		string strSubWeapon;
		if (SubWeaponIdx == -1)
			strSubWeapon = "None";
		else
			strSubWeapon = WeaponData.Instance().WeaponNameArray[SubWeaponIdx];

		GUI.Label(new Rect(x_pos, y_pos + 160, 200, 20), "Weapon 2 : " + strSubWeapon);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 185, 100, 30), SubWeaponIdx, -1, 30f);
        SubWeaponIdx = (int)curValue;

		GUI.Label(new Rect(x_pos, y_pos + 200, 200, 20), "Rage Energy: " + RageInc);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 225, 100, 30), RageInc, 1, 10);
        // The value is cast to int before storing, so although RageInc is a float saved with
        // SetFloat, this slider leaves only whole values from 1 to 10.
        RageInc = (int)curValue;


		// The infinity round slider writes StartRound too; the normal one writes it only outside
		// Infinity Mode, so the shared value is 1 to 20 in normal mode and 1 to 100 in infinity mode.
		GUI.enabled = InfinityMode;
		GUI.Label(new Rect(x_pos, y_pos + 240, 200, 20), "Infinity Start Round : " + StartRound);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 265, 100, 30), StartRound, 1f, 100f);
        StartRound = (uint)curValue;

		GUI.Label(new Rect(x_pos, y_pos + 280, 200, 20), "Infinity Round Count : " + InfinityFinalRoundCnt);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 305, 100, 30), InfinityFinalRoundCnt, 1f, 100f);
        InfinityFinalRoundCnt = (uint)curValue;
		GUI.enabled = true;


		GUI.Label(new Rect(x_pos, y_pos + 320, 200, 20), "Armor : " + ArmorIndex);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 345, 100, 30), ArmorIndex, -1, 6);
        ArmorIndex = (int)curValue;


		GUI.Label(new Rect(x_pos, y_pos + 360, 200, 20), "Vehicle : " + VehicleIndex);
        curValue = GUI.HorizontalSlider(new Rect(x_pos, y_pos + 385, 100, 30), VehicleIndex, -1, 2);
        VehicleIndex = (int)curValue;


		GUI.DragWindow( new Rect(0f,0f, 10000f, 20f) );
	}

	/// <summary>
	/// Runs on every GUI event, so all windows, toggles and buttons are rebuilt each time. Window
	/// ids 0 to 4 must stay distinct for GUI.Window to keep their state apart.
	/// </summary>
	void OnGUI()
	{
		windowRect0 = GUI.Window(0, windowRect0, PlayerWindow, "Player Window");
		windowRect1 = GUI.Window(1, windowRect1, FriendWindow, "Friend Window");
		windowRect2 = GUI.Window(2, windowRect2, MapWindow, "Map Window");
		windowRect3 = GUI.Window(3, windowRect3, CheatWindow, "Cheat Window");
		windowRect4 = GUI.Window(4, windowRect4, SettingWindow, "Setting Window");


		int x_pos = 740;
		int y_pos = 40;

		allOptions = GUI.Toggle(new Rect(x_pos - 10, y_pos, 150, 20), allOptions, "Game Option");
		// Disabled toggles still return their current value, so switching Game Option off freezes
		// the options below without resetting them. Infinity Mode is inside this group too.
		GUI.enabled = allOptions;
		cameraRotation = GUI.Toggle(new Rect(x_pos, y_pos + 20, 130, 20), cameraRotation, "Camera Rotation");
		NoDeadMode = GUI.Toggle(new Rect(x_pos, y_pos + 40, 130, 20), NoDeadMode, "No Dead Mode");
		AutoAttack = GUI.Toggle(new Rect(x_pos, y_pos + 60, 130, 20), AutoAttack, "Auto Attack");
		AutoAttackFriend = GUI.Toggle(new Rect(x_pos, y_pos + 80, 130, 20), AutoAttackFriend, "Auto Attack(Friend)");
		BGMPlay = GUI.Toggle(new Rect(x_pos, y_pos + 100, 130, 20), BGMPlay, "BGM Play");
		FxSoundPlay = GUI.Toggle(new Rect(x_pos, y_pos + 120, 130, 20), FxSoundPlay, "FxSound Play");
		NoMob = GUI.Toggle(new Rect(x_pos, y_pos + 140, 130, 20), NoMob, "No Mob");
		CameraScript = GUI.Toggle(new Rect(x_pos, y_pos + 160, 130, 20), CameraScript, "Camera Script");
		UnlimitItem = GUI.Toggle(new Rect(x_pos, y_pos + 180, 200, 20), UnlimitItem, "Unlimit Item");
		DefenceMode = GUI.Toggle(new Rect(x_pos, y_pos + 200, 130, 20), DefenceMode, "Defence Mode");
		ActiveTimeOut = GUI.Toggle(new Rect(x_pos, y_pos + 220, 130, 20), ActiveTimeOut, "ActiveTimeOut");
		VirtualPad = GUI.Toggle(new Rect(x_pos, y_pos + 240, 130, 20), VirtualPad, "VirtualPad");
		KeyboardMode = GUI.Toggle(new Rect(x_pos, y_pos + 260, 130, 20), KeyboardMode, "Keyboard Mode");

		InfinityMode = GUI.Toggle(new Rect(x_pos, y_pos + 280, 130, 20), InfinityMode, "Infinity Mode");
		GUI.enabled = true;

		x_pos = 740;
		y_pos = 360;
		// SAVE only writes PlayerPrefs; nothing is applied to the game until a scene button is
		// pressed.
		if (GUI.Button(new Rect(x_pos, y_pos, 120, 40), "SAVE")) {
			SaveOption();
		}

		if (GUI.Button(new Rect(x_pos, y_pos + 40, 120, 40), "LOBBY")) {
			ApplyOption();
			GamePlay.LoadSceneType = SceneManager.SCENE.LOBBY_HOME;
			Application.LoadLevel(GameOption.LobbySceneName);
		}

		if (GUI.Button(new Rect(x_pos, y_pos + 80, 120, 40), "TUTORIAL")) {
			ApplyOption();
			GamePlay.LoadSceneType = SceneManager.SCENE.TUTORIAL;
			Application.LoadLevel(GameOption.TutorialSceneName);
		}

		if (GUI.Button(new Rect(x_pos, y_pos + 120, 120, 40), "GAME")) {
			// InitGame and the MapData load run before ApplyOption, so the values ApplyOption
			// writes into GamePlay land after whatever InitGame sets.
			GamePlay.Instance().InitGame();
			SingletonCShap<MapData>.Instance.Load();

			ApplyOption();
			GamePlay.LoadSceneType = SceneManager.SCENE.GAME;
			Application.LoadLevel(GameOption.LoadSceneName);
		}
	}

	/// <summary>
	/// Example: SelectMapIndex 1, MapGrade 2 and MapLevel 1 give 1*9 + 2*3 + 1 = 16, which selects
	/// 620017. The inputs must keep the index within the 45 entries of MapIDArray.
	/// </summary>
	private void SetMapIndex()
	{
        int nIdx = SelectMapIndex * 9 + MapGrade * 3 + MapLevel;
        StartMapID = MapIDArray[nIdx];
	}

	/// <summary>
	/// Stores the player, the levels, the rage value, the map choice, the start round, the item
	/// rate and the weapons under the keys Start reads back. The toggles other than Infinity Mode
	/// are not written, nor are both round counts, armor, vehicle, weapon level and move speed
	/// level. Those start from their field initializers on the next run.
	/// </summary>
	void SaveOption()
	{
		PlayerPrefs.SetInt("Player", playerIdx);
		PlayerPrefs.SetString("playerName", playerName);
       
        PlayerPrefs.SetInt("UserLevel", (int)UserLevel);
		PlayerPrefs.SetInt("MercenaryLevel", (int)MercenaryLevel);
		PlayerPrefs.SetFloat("RageInc", RageInc);

		PlayerPrefs.SetString("MapName", MapName);
		PlayerPrefs.SetInt("SelectMapIndex", SelectMapIndex);
		PlayerPrefs.SetInt("MapLevel", MapLevel);
		PlayerPrefs.SetInt("MapGrade", MapGrade);
		

		PlayerPrefs.SetInt("StartRound", (int)StartRound);
		PlayerPrefs.SetFloat("ItemPopRate", ItemPopRate);

		PlayerPrefs.SetInt("MainWeaponIdx", MainWeaponIdx);
		PlayerPrefs.SetInt("SubWeaponIdx", SubWeaponIdx);

		if (InfinityMode == true) {
			PlayerPrefs.SetInt("InfinityMode", 1);
		}
		else {
			PlayerPrefs.SetInt("InfinityMode", 0);
		}
	}

	/// <summary>
	/// Copies the screen's choices into the game singletons. With Game Option on, the full set goes
	/// to GamePlay, GameNetwork's Player and GameOption; with it off, only the main character goes.
	/// Armor, vehicle, the input modes, Infinity Mode, a round count, the start map and the start
	/// round are applied in both cases.
	/// </summary>
	void ApplyOption()
	{
		if (allOptions == true) {

        	GamePlay.Instance().MainCharType = playerIdx;
			GamePlay.Instance().ItemPopRate = ItemPopRate;

			GamePlay.Instance().DefenceMode = DefenceMode;

			GameNetwork.Instance().Player.MoveSpeedLevel = MoveSpeedLevel;

			GameOption.UnlimitItem = UnlimitItem;
			GameOption.CameraRotation = cameraRotation;
			GameOption.CameraPath = CameraScript;
			GameOption.NoDeadMode = NoDeadMode;
			GameOption.AutoAttack = AutoAttack;
			GameOption.AutoAttackFriend = AutoAttackFriend;
			GameOption.BGMPlay = BGMPlay;
			GameOption.EffectSoundPlay = FxSoundPlay;
			GameOption.NoMob = NoMob;
			GameOption.ActiveTimeOut = ActiveTimeOut;
			GameNetwork.Instance().Player.EquipWeaponIndex = MainWeaponIdx;
			GameNetwork.Instance().Player.EquipSubWeaponIndex = SubWeaponIdx;
			GamePlay.Instance().RageInc = RageInc;

			GamePlay.Instance().MapLevel = (uint)MapLevel;
			GamePlay.Instance().CheatLevel = UserLevel;
			GamePlay.Instance().CheatMercenaryLevel = MercenaryLevel;


		}
        else {

       		GamePlay.Instance().MainCharType = playerIdx;
		}

        GameNetwork.Instance().Player.EquipArmorIndex = ArmorIndex;
		GameNetwork.Instance().Player.EquipVehicleIndex = VehicleIndex;


		GameOption.VirtualPadMode = VirtualPad;
		GameOption.KeyboardMode = KeyboardMode;
		

		GamePlay.InfinityMode = InfinityMode;

		// In Infinity Mode the map is a fixed id and the infinity round count goes to
		// FinalRoundCount. Otherwise the map comes from StartMapID and the normal count goes to
		// DevFinalRoundCount.
		if (InfinityMode == true) {
			GamePlay.Instance().FinalRoundCount = InfinityFinalRoundCnt;
			GamePlay.Instance().CurrentMapIndex = 10000001;

		} else {
			GamePlay.Instance().DevFinalRoundCount = FinalRoundCnt;
			GamePlay.Instance().CurrentMapIndex = StartMapID;
		}

		// Applied in both modes, so it carries whichever of the two Start Round sliders last wrote
		// it.
		GamePlay.Instance().DevStartRound = StartRound;
	}
}
