/*
 * A developer setup screen, drawn with Unity's immediate-mode GUI, picks a player character, up to
 * two companions, a map with grade and level, weapons, levels and debug toggles, then hands them
 * to the game before loading a scene. Start restores the last saved choices from PlayerPrefs.
 * OnGUI redraws every control on each pass and writes each result straight back, so the fields
 * always hold the current choice. SetMapIndex turns map, grade and level into StartMapID on every
 * pass. Companions go into GamePlay's slots as soon as they are clicked, while SAVE only stores a
 * subset, and LOBBY, TUTORIAL and GAME call ApplyOption to push the rest into GamePlay,
 * GameNetwork and GameOption before a scene load.
 */
using UnityEngine;

public class DevStart : MonoBehaviour
{
	/// <summary>
	/// Character index 0..17, set by the PlayerGUI buttons in grid order and handed to GamePlay as
	/// MainCharType. SubCharGUI passes the same numbers as companion types.
	/// </summary>
	int playerIdx = 0;
	
	/// <summary>
	/// Number of companion slots filled. AddFriend and RemoveFriend keep it between 0 and 2, and
	/// SubCharGUI reads it to choose between adding and removing.
	/// </summary>
	int FriendCnt = 0;
	
	/// <summary>
	/// Round count used outside Infinity Mode, taken from a 1..20 slider. ApplyOption passes it on
	/// as DevFinalRoundCount, and it is not saved.
	/// </summary>
	uint FinalRoundCnt = 20;
	
	/// <summary>
	/// Round count used only in Infinity Mode, taken from a 1..100 slider. ApplyOption writes it to
	/// FinalRoundCount instead.
	/// </summary>
	uint InfinityFinalRoundCnt = 100;
	
	/// <summary>
	/// Start replaces this initializer with the saved float. PlayerPrefs.GetFloat returns 0 for a
	/// key that was never saved, so a first run starts at 0, not 1.
	/// </summary>
	float ItemPopRate = 1.0f;
	
	int WeaponLevel = 1;
	
	int MoveSpeedLevel = 1;
	
	/// <summary>
	/// The Start Round and Infinity Start Round sliders both write this field. OnGUI decides which
	/// write wins.
	/// </summary>
	uint StartRound = 1;
	
	/// <summary>
	/// -1 is the slider's lowest value. Start loads the saved value, and a missing key gives 0, not
	/// -1.
	/// </summary>
	int ArmorIndex = -1;
	
	/// <summary>
	/// Neither saved nor loaded, so every run starts at -1 until the slider moves it.
	/// </summary>
	int VehicleIndex = -1;
	
	/// <summary>
	/// Entries line up by index with GamePlay's SubChar slots. RemoveFriend sets an entry back to
	/// null when it frees that slot.
	/// </summary>
	string[] FriendName;
	
	string playerName = "Keroro";
	
	/// <summary>
	/// Each of MapLevel and MapGrade runs 0..2 and picks one of nine IDs inside a map's block of
	/// MapIDArray: MapGrade picks the group of three and MapLevel the entry within it.
	/// </summary>
	int MapLevel = 0;
	
	int MapGrade = 0;
	
	string MapName;
	
	/// <summary>
	/// Names in SelectMapIndex order. The map buttons in OnGUI only set indices 0 to 4.
	/// </summary>
	string[] MapNameArray;
	
	/// <summary>
	/// SetMapIndex recomputes this on every OnGUI pass, so the initializer only lasts until the
	/// first draw. ApplyOption uses it outside Infinity Mode.
	/// </summary>
	uint StartMapID = 110001;
	
	/// <summary>
	/// Nine IDs per map, in map order. An entry's index is SelectMapIndex * 9 + MapGrade * 3 +
	/// MapLevel.
	/// </summary>
	uint[] MapIDArray;
	
	/// <summary>
	/// Indices into WeaponData's name array, where -1 means no weapon.
	/// </summary>
	int MainWeaponIdx = 0;
	int SubWeaponIdx = 0;
	
	/// <summary>
	/// Picks the MapNameArray entry and the nine-entry block of MapIDArray.
	/// </summary>
	int SelectMapIndex = 0;

	/// <summary>
	/// Master switch. When it is off, OnGUI greys out the toggles below it and ApplyOption applies
	/// only the character plus its always-applied settings.
	/// </summary>
	bool allOptions = true;
	
	bool cameraRotation = false;
	
	bool CameraScript = false;
	
	bool NoDeadMode = true;

	bool AutoAttack = true;

	bool AutoAttackFriend = true;

	bool BGMPlay = true;
	
	bool FxSoundPlay = true;
	
	bool NoMob = false;
	
	bool DefenceMode = false;
	
	bool ActiveTimeOut = false;

	bool VirtualPad = true;
	
	bool KeyboardMode = true;
	
	/// <summary>
	/// Saved as 1 or 0, and any nonzero saved value reads back as true. It also decides which map
	/// and round controls OnGUI enables.
	/// </summary>
	bool InfinityMode = false;
	
	bool UnlimitItem = true;
	
	/// <summary>
	/// Stored as a float, but OnGUI truncates the slider result to a whole number before storing
	/// it.
	/// </summary>
	float RageInc = 1;
	
	/// <summary>
	/// Start raises a 0 loaded from a missing key to 1. The same applies to both mercenary fields
	/// below.
	/// </summary>
	uint UserLevel = 1;
	
	uint MercenaryLevel = 1;
	
	uint MercenaryGrade = 1;
	
	void Start()
	{
		// Sets up screen aspect and the network first, builds the lookup arrays, and then restores
		// the saved choices over the field initializers.
		GameOption.SetScreenAspectRatio();
		
		GameNetwork.Instance().InitNetwork();
		
		FriendName = new string[4];
		
		MapNameArray = new string[6] {"UjuPlanet", "Vine_log", "IceWorld", "SubMarine", "Npg_Residence", "Mystery" };
		
		// 45 entries make five blocks of nine, one block per map index 0 to 4, as SetMapIndex
		// expects.
		MapIDArray = new uint[45] {
			110001, 120002, 130003, 210004, 220005, 230006, 310007, 320008, 330009, 410010, 420011, 430012, 510013, 520014, 530015,
			610016, 620017, 630018, 710019, 720020, 730021, 810022, 820023, 830024, 910025, 920026, 930027, 1010028, 1020029, 1030030,
			1110031, 1120032, 1130033, 1210034, 1220035, 1230036, 1310037, 1320038, 1330039, 1410040, 1420041, 1430042, 1510043, 1520044, 1530045
		};
		
		// The saved MapName loaded a few lines below replaces this value.
		MapName = MapNameArray[SelectMapIndex];
		
		GameOption.DevUI = true;

		// For every int and float key read below, a key that was never saved yields 0, which
		// replaces the field initializer. For example, ArmorIndex becomes 0 instead of -1.
		playerIdx = PlayerPrefs.GetInt("Player");
		
		playerName = PlayerPrefs.GetString("playerName");
		
		// A saved 0 is read as round 0. A Start Round slider clamps it back to at least 1 the
		// first time OnGUI draws it.
		StartRound = (uint)PlayerPrefs.GetInt("StartRound");
		
		MapName = PlayerPrefs.GetString("MapName");
		
		SelectMapIndex = PlayerPrefs.GetInt("SelectMapIndex");
		
		MapLevel = PlayerPrefs.GetInt("MapLevel");
		
		MapGrade = PlayerPrefs.GetInt("MapGrade");
		
		MainWeaponIdx = PlayerPrefs.GetInt("MainWeaponIdx");
		
		SubWeaponIdx = PlayerPrefs.GetInt("SubWeaponIdx");
		
		ArmorIndex = PlayerPrefs.GetInt("ArmorIndex");
		
		ItemPopRate = PlayerPrefs.GetFloat("ItemPopRate");
		
		RageInc = PlayerPrefs.GetFloat("RageInc");
		
		// Cast to uint, so a saved level outside the slider range still loads. Only a 0 is
		// corrected.
		UserLevel = (uint)PlayerPrefs.GetInt("UserLevel");
		if(UserLevel == 0)
			UserLevel = 1;
		
		MercenaryLevel = (uint)PlayerPrefs.GetInt("MercenaryLevel");
		if(MercenaryLevel == 0)
			MercenaryLevel = 1;

		MercenaryGrade = (uint)PlayerPrefs.GetInt("MercenaryGrade");
		if(MercenaryGrade == 0)
			MercenaryGrade = 1;
		
		// PlayerPrefs stores the flag as an int, so 0 means off and any other value means on.
		int iInfinityModeOn = PlayerPrefs.GetInt("InfinityMode");
		
		if(iInfinityModeOn == 0)
		{
			InfinityMode = false;
		} else {
			InfinityMode = true;
		}
	}
	
	void Update()
	{
		
	}
	
	// friend1, 2
	void AddFriend(string name, int type)
	{
		// Only two companion slots are filled, although FriendName has four entries and the screen
		// labels four. A slot is free when its CharType is -1. A name already set is removed
		// instead, so its button toggles it.
		if(FriendName[0] == name || FriendName[1] == name)
		{
			RemoveFriend(name);
			return;
		}
		for(int i = 0; i < 2; i ++ ){
			// A slot counts as free only when GamePlay reports CharType -1 there. The FriendName
			// check keeps the same name out of that slot.
			int charType = GamePlay.Instance().SubChar[i].CharType;
			if(charType == -1 && FriendName[i] != name)
			{
				// Writes the companion straight into GamePlay's slot, with grade 3 and level 1
				// fixed. If both slots are taken, the loop ends and nothing changes.
				GamePlay.Instance().SubChar[i].CharType = type;	
				GamePlay.Instance().SubChar[i].Name = name;
				GamePlay.Instance().SubChar[i].Grade = 3;
				GamePlay.Instance().SubChar[i].Level = 1;
				FriendName[i] = name;
				FriendCnt ++;
				return;
			}
		}
	}
	
	void RemoveFriend(string name)
	{
		// Frees every slot holding the name by setting CharType back to -1, which AddFriend treats
		// as free. The slot's Name, Grade and Level stay as they were. A name that is not present
		// changes nothing.
		for(int i = 0; i < 2; i ++ ){
			if(FriendName[i] == name)
			{
				GamePlay.Instance().SubChar[i].CharType = -1;
				FriendCnt --;
				FriendName[i] = null;
			}
		}
	}
	
	void PlayerGUI()
	{
		// Player
		int ElmWidth = 80;
		int ElmHeight = 30;
		
		int x = 20;
		int y = 30 * 2;
		
		int GapX = 80;
		int GapY = 30;
		
		GUI.Label(new Rect(x, 30, 100,20), "Player : " + playerName);
		if(GUI.Button(new Rect(x + GapX * 0, y + GapY * 0, ElmWidth, ElmHeight), "Keroro")) {playerIdx = 0; playerName = "Keroro";}
		if(GUI.Button(new Rect(x + GapX * 1, y + GapY * 0, ElmWidth, ElmHeight), "Giroro")) {playerIdx = 1; playerName = "Giroro";}
		if(GUI.Button(new Rect(x + GapX * 2, y + GapY * 0, ElmWidth, ElmHeight), "Tamama")) {playerIdx = 2; playerName = "Tamama";}
		if(GUI.Button(new Rect(x + GapX * 3, y + GapY * 0, ElmWidth, ElmHeight), "Kururu")) {playerIdx = 3; playerName = "Kururu";}
		if(GUI.Button(new Rect(x + GapX * 4, y + GapY * 0, ElmWidth, ElmHeight), "Dororo")) {playerIdx = 4; playerName = "Dororo";}
		
		if(GUI.Button(new Rect(x + GapX * 0, y + GapY * 1, ElmWidth, ElmHeight), "Surara")) {playerIdx = 5; playerName = "Surara";}
		if(GUI.Button(new Rect(x + GapX * 1, y + GapY * 1, ElmWidth, ElmHeight), "Garuru")) {playerIdx = 6; playerName = "Garuru";}
		if(GUI.Button(new Rect(x + GapX * 2, y + GapY * 1, ElmWidth, ElmHeight), "Zirara")) {playerIdx = 7; playerName = "Zirara";}
		if(GUI.Button(new Rect(x + GapX * 3, y + GapY * 1, ElmWidth, ElmHeight), "Darkkiruru")) {playerIdx = 8; playerName = "Darkkiruru";}
		if(GUI.Button(new Rect(x + GapX * 4, y + GapY * 1, ElmWidth, ElmHeight), "Zoruru")) {playerIdx = 9; playerName = "Zoruru";}
		
		if(GUI.Button(new Rect(x + GapX * 0, y + GapY * 2, ElmWidth, ElmHeight), "Tororo")) {playerIdx = 10; playerName = "Tororo";}
		if(GUI.Button(new Rect(x + GapX * 1, y + GapY * 2, ElmWidth, ElmHeight), "Taruru")) {playerIdx = 11; playerName = "Taruru";}
		if(GUI.Button(new Rect(x + GapX * 2, y + GapY * 2, ElmWidth, ElmHeight), "Kagege")) {playerIdx = 12; playerName = "Kagege";}
		if(GUI.Button(new Rect(x + GapX * 3, y + GapY * 2, ElmWidth, ElmHeight), "Robobo")) {playerIdx = 13; playerName = "Robobo";}
		if(GUI.Button(new Rect(x + GapX * 4, y + GapY * 2, ElmWidth, ElmHeight), "Pururu")) {playerIdx = 14; playerName = "Pururu";}
		
		if(GUI.Button(new Rect(x + GapX * 0, y + GapY * 3, ElmWidth, ElmHeight), "Kiruru")) {playerIdx = 15; playerName = "Kiruru";}
		if(GUI.Button(new Rect(x + GapX * 1, y + GapY * 3, ElmWidth, ElmHeight), "Terara")) {playerIdx = 16; playerName = "Terara";}
		if(GUI.Button(new Rect(x + GapX * 2, y + GapY * 3, ElmWidth, ElmHeight), "DarkKeroro")) {playerIdx = 17; playerName = "DarkKeroro";}
	}
	
	void SubCharGUI()
	{
		// Sub Character
		int ElmWidth = 80;
		int ElmHeight = 30;
		
		int x = 20;
		int y = 170 + 50;
		
		int GapX = 80;
		int GapY = 30;
		
		GUI.Label( new Rect( 20, y - 20, 120, 20 ), "Friend1: " + FriendName[ 0 ] );
		GUI.Label( new Rect( 140, y - 20, 120, 20 ), "Friend2: " + FriendName[ 1 ] );
		GUI.Label( new Rect( 260, y - 20, 120, 20 ), "Friend3: " + FriendName[ 2 ] );
		GUI.Label( new Rect( 380, y - 20, 120, 20 ), "Friend4: " + FriendName[ 3 ] );
		GUI.Label(new Rect(x, 30, 100,20), "Player : " + playerName);
		if(GUI.Button(new Rect(x + GapX * 0, y + GapY * 0, ElmWidth, ElmHeight), "Keroro")) 
		{
			// While fewer than two companions are set, a button adds its name or removes it if
			// already set. Once two are set, every button removes instead, and it removes only if
			// that name is already a companion.
			if(FriendCnt < 2)
				AddFriend("Keroro", 0);
			else RemoveFriend("Keroro");	
				
		}
		
		if(GUI.Button(new Rect(x + GapX * 1, y + GapY * 0, ElmWidth, ElmHeight), "Giroro")) 
		{
			if(FriendCnt < 2)
				AddFriend("Giroro", 1);
			else RemoveFriend("Giroro");	
		}
		
		if(GUI.Button(new Rect(x + GapX * 2, y + GapY * 0, ElmWidth, ElmHeight), "Tamama")) 
		{
			if(FriendCnt < 2)
				AddFriend("Tamama", 2);
			else RemoveFriend("Tamama");	
		}
		
		if(GUI.Button(new Rect(x + GapX * 3, y + GapY * 0, ElmWidth, ElmHeight), "Kururu")) 
		{
			if(FriendCnt < 2)
				AddFriend("Kururu", 3);
			else RemoveFriend("Kururu");	
		}
		if(GUI.Button(new Rect(x + GapX * 4, y + GapY * 0, ElmWidth, ElmHeight), "Dororo")) 
		{
			if(FriendCnt < 2)
				AddFriend("Dororo", 4);
			else RemoveFriend("Dororo");	
		}
		
		//------------------------------------
		
		if(GUI.Button(new Rect(x + GapX * 0, y + GapY * 1, ElmWidth, ElmHeight), "Surara")) 
		{
			if(FriendCnt < 2)
				AddFriend("Surara", 5);
			else RemoveFriend("Surara");	
		}
		
		if(GUI.Button(new Rect(x + GapX * 1, y + GapY * 1, ElmWidth, ElmHeight), "Garuru")) 
		{
			if(FriendCnt < 2)
				AddFriend("Garuru", 6);
			else RemoveFriend("Garuru");	
		}
		if(GUI.Button(new Rect(x + GapX * 2, y + GapY * 1, ElmWidth, ElmHeight), "Zirara")) 
		{
			if(FriendCnt < 2)
				AddFriend("Zirara", 7);
			else RemoveFriend("Zirara");	
		}
		if(GUI.Button(new Rect(x + GapX * 3, y + GapY * 1, ElmWidth, ElmHeight), "Darkkiruru")) 
		{
			if(FriendCnt < 2)
				AddFriend("Darkkiruru", 8);
			else RemoveFriend("Darkkiruru");	
		}
		if(GUI.Button(new Rect(x + GapX * 4, y + GapY * 1, ElmWidth, ElmHeight), "Zoruru")) 
		{
			if(FriendCnt < 2)
				AddFriend("Zoruru", 9);
			else RemoveFriend("Zoruru");	
		}
		
		//------------------------------------
		
		if(GUI.Button(new Rect(x + GapX * 0, y + GapY * 2, ElmWidth, ElmHeight), "Tororo")) 
		{
			if(FriendCnt <2)
				AddFriend("Tororo", 10);
			else RemoveFriend("Tororo");	
		}
		
		if(GUI.Button(new Rect(x + GapX * 1, y + GapY * 2, ElmWidth, ElmHeight), "Taruru")) 
		{
			if(FriendCnt < 2)
				AddFriend("Taruru", 11);
			else RemoveFriend("Taruru");	
		}
		
		if(GUI.Button(new Rect(x + GapX * 2, y + GapY * 2, ElmWidth, ElmHeight), "Kagege")) 
		{
			if(FriendCnt < 2)
				AddFriend("Kagege", 12);
			else RemoveFriend("Kagege");	
		}
		
		if(GUI.Button(new Rect(x + GapX * 3, y + GapY * 2, ElmWidth, ElmHeight), "Robobo")) 
		{
			if(FriendCnt < 2)
				AddFriend("Robobo", 13);
			else RemoveFriend("Robobo");	
		}
		if(GUI.Button(new Rect(x + GapX * 4, y + GapY * 2, ElmWidth, ElmHeight), "Pururu")) 
		{
			if(FriendCnt < 2)
				AddFriend("Pururu", 14);
			else RemoveFriend("Pururu");	
		}
		
		//------------------------------------
		if(GUI.Button(new Rect(x + GapX * 0, y + GapY * 3, ElmWidth, ElmHeight), "Kiruru")) 
		{
			if(FriendCnt < 2)
				AddFriend("Kiruru", 15);
			else RemoveFriend("Kiruru");	
		}
		
		if(GUI.Button(new Rect(x + GapX * 1, y + GapY * 3, ElmWidth, ElmHeight), "Terara")) 
		{
			if(FriendCnt < 2)
				AddFriend("Terara", 16);
			else RemoveFriend("Terara");	
		}
		
		if(GUI.Button(new Rect(x + GapX * 2, y + GapY * 3, ElmWidth, ElmHeight), "DarkKeroro")) 
		{
			if(FriendCnt < 2)
				AddFriend("DarkKeroro", 17);
			else RemoveFriend("DarkKeroro");	
		}
	}
	
	void OnGUI()
	{
		// Background
		GUI.Box(new Rect(0,0,900,720), "GAME SETTING");
		
		PlayerGUI();
		SubCharGUI();
		
		int x = 20;
		int y;
		
		// get map
		GUI.Label(new Rect(20, 440, 200, 20), "Map : " + MapName);
		// A disabled slider blocks input only. It still returns a value that is written back, and
		// SetMapIndex still runs in Infinity Mode.
		GUI.enabled = !InfinityMode;
		GUI.Label(new Rect(200, 440, 200, 20), "Map Grade : " + MapGrade);
		float nMapGrade = GUI.HorizontalSlider(new Rect(200, 440 + 20, 100, 30), MapGrade, 0, 2);
		// The (int) cast truncates, so grade 2 needs the slider dragged fully right. A position of
		// 1.99 stores 1.
		MapGrade = (int)nMapGrade;
		// Called after the grade update and again after the level update, so StartMapID follows
		// both on the same pass. For example, IceWorld (2), grade 1 and level 2 give 2 * 9 + 1 * 3
		// + 2 = 23.
		SetMapIndex();	// set map id
		GUI.enabled = true;

		GUI.enabled = !InfinityMode;
		GUI.Label(new Rect(400, 440, 200, 20), "Map Level : " + MapLevel);
		float nMapLevel = GUI.HorizontalSlider(new Rect(400, 440 + 20, 100, 30), MapLevel, 0, 2);
		MapLevel = (int)nMapLevel;
		SetMapIndex();
		GUI.enabled = true;

		// These buttons are drawn after SetMapIndex, so a newly picked map reaches StartMapID on
		// the next pass. With map 4 and grade and level at 2, the largest index is 36 + 6 + 2 =
		// 44, the last entry.
		if(GUI.Button(new Rect(x, 440+40, 80, 40), "UjuPlanet")) {SelectMapIndex = 0; MapName = "UjuPlanet";}
		if(GUI.Button(new Rect(x+100, 440+40, 80, 40), "Vine_log")) {SelectMapIndex = 1; MapName = "Vine_log";}
		if(GUI.Button(new Rect(x+100*2, 440+40, 80, 40), "IceWorld")) {SelectMapIndex = 2; MapName = "IceWorld";}
		if(GUI.Button(new Rect(x+100*3, 440+40, 80, 40), "SubMarine")) {SelectMapIndex = 3; MapName = "SubMarine";}
		if(GUI.Button(new Rect(x+100*4, 440+40, 80, 40), "Npg_Residence")) {SelectMapIndex = 4; MapName = "Npg_Residence";}
		
	
		x = 20;
		y =  380;
		
		// 크리스탈 개수
		uint crystal = GameUsers.Instance().PlayerGameInfo.Crystal;
		GUI.Label(new Rect(x, y , 200, 20), "Crystal : " + crystal);
		float fCrystal = GUI.HorizontalSlider(new Rect(x, y + 20, 200, 30), crystal, 10, 1000);
		GameUsers.Instance().PlayerGameInfo.Crystal = (uint)fCrystal;
		
		// 마을 내 골드 개수
		uint gold = GameUsers.Instance().PlayerGameInfo.GameMoney;
		GUI.Label(new Rect(x + 250, y , 200, 20), "Gold : " + gold);
		float fGold = GUI.HorizontalSlider(new Rect(x + 250, y + 20, 200, 30), gold, 100, 1000000);
		GameUsers.Instance().PlayerGameInfo.GameMoney = (uint)fGold;
		
		
		x = 540;
		y = 40;
		
		GUI.Label(new Rect(x, y + 00, 200, 20), "Weapon Level : " + WeaponLevel);
		// Both level sliders run 1..10 and are truncated, so a level reaches 10 only at the
		// slider's right end.
		float nWeaponLevel = GUI.HorizontalSlider(new Rect(x, y + 25, 100, 30), WeaponLevel, 1f, 10f);
		WeaponLevel = (int)nWeaponLevel;
		GUI.Label(new Rect(x, y + 40, 200, 20), "Move Speed Level : " + MoveSpeedLevel);
		float MoveSpeed = GUI.HorizontalSlider(new Rect(x, y + 65, 100, 30), MoveSpeedLevel, 1f, 10f);
		MoveSpeedLevel = (int)MoveSpeed;
		
		GUI.Label(new Rect(x, y + 80, 200, 20), "Item Pop Rate : " + ItemPopRate);
		// Kept as a float, so fractional rates such as 2.5 are stored.
		float ItemPop = GUI.HorizontalSlider(new Rect(x, y + 105, 100, 30), ItemPopRate, 0, 10);
		ItemPopRate = ItemPop;
		
		// Start Round and Round Count are enabled only outside Infinity Mode. The infinity block
		// further down is the reverse.
		GUI.enabled = !InfinityMode;
		
		GUI.Label(new Rect(x, y + 120, 200, 20), "Start Round : " + StartRound);
		// StartRound is also written by the infinity slider on the same pass. Its 1..20 clamp
		// is kept only outside Infinity Mode, so non-infinity runs keep at most round 20.
		float startRound = GUI.HorizontalSlider(new Rect(x, y + 145, 100, 30), StartRound, 1, 20);
		if(!InfinityMode) StartRound = (uint)startRound;
		GUI.Label(new Rect(x, y + 160, 200, 20), "Round Count : " + FinalRoundCnt);
		// Written back on every pass, even while the slider is disabled in Infinity Mode.
		float FinalRoundCount = GUI.HorizontalSlider(new Rect(x, y + 185, 100, 30), FinalRoundCnt, 1, 20);
		FinalRoundCnt = (uint)FinalRoundCount;
		
		GUI.enabled = true;
		// Main Weapon
		string MainWeaponName;
		// -1 shows None. Any other index is looked up in WeaponData's name array.
		if(MainWeaponIdx == -1) MainWeaponName = "None";
		else {
			MainWeaponName = WeaponData.Instance().WeaponNameArray[MainWeaponIdx];
			
		}
		
		GUI.Label(new Rect(x, y + 200, 200, 20), "Weapon 1 : " + MainWeaponName);
		float fMainWeaponIdx = GUI.HorizontalSlider(new Rect(x, y +200 + 25, 100, 30), MainWeaponIdx, -1, 30);
		// The (int) cast truncates toward zero, so a position between -1 and 0, such as -0.6,
		// stores 0. -1 needs the slider fully left. The armor and vehicle sliders behave the same.
		MainWeaponIdx = (int)fMainWeaponIdx;
		
		// Sub Weapon
		string SubWeaponName;
		if(SubWeaponIdx == -1) SubWeaponName = "None";
		else {
			SubWeaponName = WeaponData.Instance().WeaponNameArray[SubWeaponIdx];
		}
		
		GUI.Label(new Rect(x, y + 200 + 40, 200, 20), "Weapon 2 : " + SubWeaponName);
		float fSubWeaponIdx = GUI.HorizontalSlider(new Rect(x, y + 200 + 65, 100, 30), SubWeaponIdx, -1, 30);
		SubWeaponIdx = (int)fSubWeaponIdx;
		
		GUI.Label(new Rect(x, y + 200 + 80, 200, 20), "Rage Energy: " + RageInc);
		float fRageInc = GUI.HorizontalSlider(new Rect(x, y + 200 + 105, 100, 30), RageInc, 1, 10);
		// The result is cast to int and stored back as a float, so 4.8 stores 4 and RageInc holds
		// only whole numbers 1 to 10.
		RageInc = (int)fRageInc;
		
		GUI.enabled = InfinityMode;
		
		GUI.Label(new Rect(x, y + 200 + 120, 200, 20), "Infinity Start Round : " + StartRound);
		float startInfinityRound = GUI.HorizontalSlider(new Rect(x, y + 200 + 145, 100, 30), StartRound, 1, 100);
		// This write comes last on each pass, so in Infinity Mode StartRound can reach 100.
		// Outside Infinity Mode it writes back the 1..20 value unchanged.
		StartRound = (uint)startInfinityRound;
		GUI.Label(new Rect(x, y + 200 + 160, 200, 20), "Infinity Round Count : " + InfinityFinalRoundCnt);
		float InfinityFinalRoundCount = GUI.HorizontalSlider(new Rect(x, y + 200 + 185, 100, 30), InfinityFinalRoundCnt, 1, 100);
		InfinityFinalRoundCnt = (uint)InfinityFinalRoundCount;
		
		GUI.enabled = true;	
		
		// Armor
		GUI.Label(new Rect(x, y + 200 + 200, 200, 20), "Armor : " + ArmorIndex);
		float fArmorIndex = GUI.HorizontalSlider(new Rect(x, y +200 + 225, 100, 30), ArmorIndex, -1, 11);
		ArmorIndex = (int)fArmorIndex;
		
		// Vehicle
		GUI.Label(new Rect(x, y + 200 + 240, 200, 20), "Vehicle : " + VehicleIndex);
		float fVehicleIndex = GUI.HorizontalSlider(new Rect(x, y +200 + 265, 100, 30), VehicleIndex, -1, 2);
		VehicleIndex = (int)fVehicleIndex;
		
		// Give User Level 
		GUI.Label(new Rect(x, y + 200 + 280, 200, 20), "User Level : " + UserLevel);
		float fUserLevel = GUI.HorizontalSlider(new Rect(x, y + 200 + 305, 100, 30), UserLevel, 1, 30);
		// UserLevel and the two mercenary values reach GamePlay as its cheat level fields, but
		// only when allOptions is on.
		UserLevel = (uint)fUserLevel;		

		// Mercenary Level
		GUI.Label(new Rect(x, y + 200 + 320, 200, 20), "Mercenary Level : " + MercenaryLevel);
		float fMerc = GUI.HorizontalSlider(new Rect(x, y + 200 + 345, 100, 30), MercenaryLevel, 1, 10);
		MercenaryLevel = (uint)fMerc;
		
		// Mercenary Grade
		GUI.Label(new Rect(x, y + 200 + 360, 200, 20), "Mercenary Grade : " + MercenaryGrade);
		float fGrade = GUI.HorizontalSlider(new Rect(x, y + 200 + 385, 100, 30), MercenaryGrade, 1, 5);
		MercenaryGrade = (uint)fGrade;
		
		// Check Box
		x = 740;
		y = 40;
		
		// The master toggle stays enabled so it can always be switched back on.
		allOptions = GUI.Toggle(new Rect(x-10, y, 150, 20), allOptions, "Game Option");
		
		// Greyed toggles keep their values. ApplyOption decides whether they are used.
		GUI.enabled = allOptions;
		cameraRotation = GUI.Toggle(new Rect(x, y + 20, 130, 20), cameraRotation, "Camera Rotation");
		NoDeadMode = GUI.Toggle(new Rect(x, y + 40, 130, 20), NoDeadMode, "No Dead Mode");
		AutoAttack = GUI.Toggle(new Rect(x, y + 60, 130, 20), AutoAttack, "Auto Attack");
		AutoAttackFriend = GUI.Toggle(new Rect(x, y + 80, 130, 20), AutoAttackFriend, "Auto Attack(Friend)");
		BGMPlay = GUI.Toggle(new Rect(x, y + 100, 130, 20), BGMPlay, "BGM Play");
		FxSoundPlay = GUI.Toggle(new Rect(x, y + 120, 130, 20), FxSoundPlay, "FxSound Play");
		NoMob = GUI.Toggle(new Rect(x, y + 140, 130, 20), NoMob, "No Mob");
		CameraScript = GUI.Toggle(new Rect(x, y + 160, 130, 20), CameraScript, "Camera Script");
		UnlimitItem = GUI.Toggle(new Rect(x, y + 180, 200, 20), UnlimitItem, "Unlimit Item");
		DefenceMode = GUI.Toggle(new Rect(x, y + 200, 130, 20), DefenceMode, "Defence Mode");
		ActiveTimeOut = GUI.Toggle(new Rect(x, y + 220, 130, 20), ActiveTimeOut, "ActiveTimeOut");
		VirtualPad = GUI.Toggle(new Rect(x, y + 240, 130, 20), VirtualPad, "VirtualPad");
		KeyboardMode = GUI.Toggle(new Rect(x, y + 260, 130, 20), KeyboardMode, "Keyboard Mode");
		// This toggle is drawn after the map and round controls, so a change alters their enabled
		// state on the next pass.
		InfinityMode = GUI.Toggle(new Rect(x, y + 280, 130, 20), InfinityMode, "Infinity Mode");

		GUI.enabled = true;
		//---------------------------------------------
		x = 740;
		y = 360;
		
		// SAVE only writes PlayerPrefs. Nothing reaches the game until LOBBY, TUTORIAL or GAME
		// runs ApplyOption.
		if(GUI.Button(new Rect(x, y, 120, 40), "SAVE")) 
		{
			SaveOption();
		}
		
		if(GUI.Button(new Rect(x, y + 40, 120, 40), "LOBBY")) 
		{
			// The options are applied before the scene type is set and the lobby scene is loaded.
			// TUTORIAL follows the same order.
			ApplyOption();
			GamePlay.LoadSceneType = SceneManager.SCENE.LOBBY_HOME;
			Application.LoadLevel(GameOption.LobbySceneName);
		}
		
		if(GUI.Button(new Rect(x, y + 80, 120, 40), "TUTORIAL")) 
		{
			ApplyOption();
			GamePlay.LoadSceneType = SceneManager.SCENE.TUTORIAL;
			Application.LoadLevel(GameOption.TutorialSceneName);
		}

		if(GUI.Button(new Rect(x, y + 120, 120, 40), "GAME")) 
		{
			// GAME runs InitGame and the MapData load first, so ApplyOption writes its values
			// after both of them.
			GamePlay.Instance().InitGame();
			
			SingletonCShap<MapData>.Instance.Load();
			
			ApplyOption();
			GamePlay.LoadSceneType = SceneManager.SCENE.GAME;
			Application.LoadLevel(GameOption.LoadSceneName);
		}			
	}
	
	void SetMapIndex()
	{
		// Picks the map block, then the grade group, then the level entry. For example, SubMarine
		// (3), grade 0 and level 1 give 27 + 0 + 1 = 28. The index must stay within 0..44 for the
		// lookup to succeed.
		int nMapIndex = SelectMapIndex * 9 + MapGrade * 3 +  MapLevel;
		StartMapID = MapIDArray[nMapIndex];
	}
	
	void SaveOption()
	{
		// Stores exactly the keys Start reads back. VehicleIndex, both round counts, WeaponLevel,
		// MoveSpeedLevel, the companions and every toggle except Infinity Mode are not stored, so
		// they return to their initializers on the next run.
		PlayerPrefs.SetInt("Player", playerIdx);
		PlayerPrefs.SetString("playerName", playerName);
		
		PlayerPrefs.SetInt("UserLevel", (int)UserLevel);
		PlayerPrefs.SetInt("MercenaryLevel", (int)MercenaryLevel);
		PlayerPrefs.SetInt("MercenaryGrade", (int)MercenaryGrade);
		PlayerPrefs.SetFloat("RageInc", RageInc);
		
		PlayerPrefs.SetString("MapName", MapName);
		PlayerPrefs.SetInt("SelectMapIndex", SelectMapIndex);
		PlayerPrefs.SetInt("MapLevel", MapLevel);
		PlayerPrefs.SetInt("MapGrade", MapGrade);
		
		PlayerPrefs.SetInt("StartRound", (int)StartRound);
		PlayerPrefs.SetFloat("ItemPopRate", ItemPopRate);
		
		PlayerPrefs.SetInt("MainWeaponIdx", MainWeaponIdx);
		PlayerPrefs.SetInt("SubWeaponIdx", SubWeaponIdx);
		
		PlayerPrefs.SetInt("ArmorIndex", ArmorIndex);
		
		// PlayerPrefs has no bool setter, so the flag is stored as 1 or 0.
		if(InfinityMode)
		{
			PlayerPrefs.SetInt("InfinityMode", 1);
		} else {
			PlayerPrefs.SetInt("InfinityMode", 0);
		}
		
	}
	
	void ApplyOption()
	{
		// allOptions chooses between the full set of settings and the character only. The block
		// after the if-else runs whatever its value.
		if(allOptions)
		{
			// Player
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
			GamePlay.Instance().CheatMercenaryGrade = MercenaryGrade;
			
		} else {
			
			// With allOptions off, the greyed toggles keep their values but none of them is
			// applied here.
			GamePlay.Instance().MainCharType = playerIdx;
		}
		
		// Armor, vehicle, the input modes and the Infinity flag are applied whether or not
		// allOptions is on.
		GameNetwork.Instance().Player.EquipArmorIndex = ArmorIndex;
		GameNetwork.Instance().Player.EquipVehicleIndex = VehicleIndex;
		GameOption.VirtualPadMode = VirtualPad;
		GameOption.KeyboardMode = KeyboardMode;
		GamePlay.InfinityMode = InfinityMode;
		
		// Infinity Mode sends a fixed map index and puts its round count in FinalRoundCount.
		// Otherwise StartMapID is used and FinalRoundCnt goes to DevFinalRoundCount.
		if(InfinityMode) 
		{
			GamePlay.Instance().FinalRoundCount = InfinityFinalRoundCnt;
			GamePlay.Instance().CurrentMapIndex = 10000001;
		} else {
			GamePlay.Instance().DevFinalRoundCount = FinalRoundCnt;
			GamePlay.Instance().CurrentMapIndex = StartMapID;
		}
		
		// Applied in both modes. It holds whichever slider wrote StartRound last in OnGUI.
		GamePlay.Instance().DevStartRound = StartRound;		
	}
}
