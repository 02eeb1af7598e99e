/*
 * Creates, places, shows and removes the character objects for both the lobby and gameplay. In the
 * lobby, InitCharacterManager must run first. It allocates the two sub-character slots and picks
 * positions for the screen size, and InitLobby and the create methods use those to spawn the main,
 * character-tab and mercenary models. In play, InitGameCharacter spawns the static Player and
 * Friend[0], while CallFriend and the double-mercenary and platoon methods spawn or park extra
 * helpers and end them on Invoke timers. Every spawn goes through CreateNewCharacter, which picks
 * either the plain character prefab or an armour prefab, and much state is read from and written
 * to GamePlay's singleton fields.
 */
using UnityEngine;

public class CharacterManager : Singleton<CharacterManager> 
{
	/// <summary>
	/// Prefabs indexed by character type; CreateNewCharacter, CreateGameFriend,
	/// CreateKeroroPlatonFriend and InitDoubleMercenary all index it with a CharType.
	/// </summary>
	public GameObject[] Characters;
	public AnimationClip[] AnimationClipList;	
	
	// player
	public static GameObject Player { get; set; }
		
	// friend
	public static GameObject[] Friend = new GameObject[4];
	/// <summary>
	/// Static, like Player and Friend, so these references belong to the class rather than to one
	/// manager instance; the two entries are filled by InitDoubleMercenary and reused by the
	/// Start/End calls.
	/// </summary>
	public static GameObject[] DoubleFriend = new GameObject[2];
	
	// keroro platon
	private GameObject[,] KeroroPlaton = new GameObject[2, 4];

    // 로비에서 사용
	private	GameObject FriendStartPosition;
    /// <summary>
    /// Each lobby model below is destroyed through DestroyLobbyMainChar, DestroyCharacterTabChar or
    /// DestroyLobbySubChar, which remove the equipped weapon before destroying the object.
    /// </summary>
    private GameObject LobbyMainChar;
    private GameObject CharacterTabChar;         // 캐릭터 선택창에서 사용
    /// <summary>
    /// Stays null until InitCharacterManager allocates it, so GetLobbySubChar, DestroyLobbySubChar
    /// and the Show methods need that call first.
    /// </summary>
    private GameObject[] LobbySubChar = null;      // 0: merc1, 1: merc2


	/// <summary>
	/// Filled per screen size by InitCharacterManager; if no listed size matches, these keep
	/// whatever values they already hold.
	/// </summary>
	public Vector3 vLobbyMainCharPos;
	public Vector3 vCharacterTabCharPos;
	public Vector3 vLeftPos;
	public Vector3 vRightPos;
	public Vector3 vFriendMercPos;
	public Vector3 vMyMercePos;

    /// <summary>
    /// In seconds: the shield time is the delay before protection starts after a character change,
    /// and the protect time is how long StartProtectMode then lasts.
    /// </summary>
    public float ChangePlayerProtectTime = 3.0f;
    public float ChangePlayerShieldTime = 3.0f;

	void Start () 
	{
	}

    
   
    
    public GameObject GetLobbyMainChar()
    {
        return LobbyMainChar;
    }
    public GameObject GetLobbySubChar(int index)
    {
        // Throws if LobbySubChar has not been allocated yet or index is outside 0..1.
        return LobbySubChar[index];
    }



    /// <summary>
    /// LobbyScene 초기화.
    /// </summary>
    public void InitCharacterManager()
    {
        // Replaces any earlier array, so references to models from a previous call are dropped
        // without being destroyed here.
        LobbySubChar = new GameObject[2];

        CharacterData.Instance().ParseCharacter();

        // Four aspect ratios each get their own screen positions.
        if (GameOption.eGlobalScreenSize == GameOption.SCREEN.SIZE_16_10)
        {
            vLobbyMainCharPos = new Vector3(0.64f, -0.19f, -0.7f);
            vCharacterTabCharPos = new Vector3(0.34f, -0.19f, -0.7f);
            vRightPos = new Vector3(1.06f, -0.27f, -0.3f);
            vFriendMercPos = new Vector3(0.64f, -0.1f, -0.3f);
            vMyMercePos = new Vector3(1.17f, -0.1f, -0.3f);
        }
        else if (GameOption.eGlobalScreenSize == GameOption.SCREEN.SIZE_16_9)
        {
            vLobbyMainCharPos = new Vector3(0.71f, -0.19f, -0.7f);
            vCharacterTabCharPos = new Vector3(0.36f, -0.19f, -0.7f);
            vRightPos = new Vector3(1.17f, -0.27f, -0.3f);
            vFriendMercPos = new Vector3(0.69f, -0.1f, -0.3f);
            vMyMercePos = new Vector3(1.27f, -0.1f, -0.3f);
        }
        else if (GameOption.eGlobalScreenSize == GameOption.SCREEN.SIZE_3_2)
        {
            vLobbyMainCharPos = new Vector3(0.62f, -0.16f, -0.7f);
            vCharacterTabCharPos = new Vector3(0.30f, -0.16f, -0.7f);
            vRightPos = new Vector3(0.99f, -0.25f, -0.3f);
            vFriendMercPos = new Vector3(0.58f, -0.1f, -0.3f);
            vMyMercePos = new Vector3(1.09f, -0.1f, -0.3f);
        }
        else if (GameOption.eGlobalScreenSize == GameOption.SCREEN.SIZE_4_3)
        {
            vLobbyMainCharPos = new Vector3(0.53f, -0.15f, -0.7f);
            vCharacterTabCharPos = new Vector3(0.30f, -0.15f, -0.7f);
            vRightPos = new Vector3(0.85f, -0.22f, -0.3f);
            vFriendMercPos = new Vector3(0.51f, -0.08f, -0.3f);
            vMyMercePos = new Vector3(0.95f, -0.08f, -0.3f);
        }



        // Set the same for every screen size.
        vLeftPos = new Vector3(+10.0f, 10.0f, 0.0f);
        
    }
    
    /// <summary>
    /// 캐릭터정보 초기화.
    /// </summary>
    public void InitLobby()
    {
        // MainCharType_Backup is set by CreateChangePlayer, so a value other than -1 means a
        // character was changed during play and the lobby shows the type held before that change.
        if (GamePlay.Instance().MainCharType_Backup != -1)
        {
            CreateLobbyMainChar(GamePlay.Instance().MainCharType_Backup, vLobbyMainCharPos);
        }
        else
        {
            if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
            {
                // With networking on, the main type is refreshed from the current character ID
                // before the model is built; without it, the stored MainCharType is used as is.
                GamePlay.Instance().MainCharType = CharacterData.Instance().GetCharType(GameCharacter.Instance.CurrentCharID);
            }
            CreateLobbyMainChar(GamePlay.Instance().MainCharType, vLobbyMainCharPos);
        }
        // Slot 0 is destroyed and rebuilt so it reflects the current Mercenary1 equipment;
        // DestroyLobbySubChar also clears GamePlay's friend mercenary.
        DestroyLobbySubChar(0);
        CreateLobbySubChar(0);
        

		GamePlay.Instance().LastSelectedCharType = CharacterData.Instance().GetCharType(GameCharacter.Instance.CurrentCharID);


        // LobbyUI 교체가능 체크
				if (GamePlay.Instance().LobbyPanelTabIdx != Lobby_Home.PANEL_TAB.STORE && 
					GamePlay.Instance().LobbyPopupIndex == Lobby_Home.POPUP.NONE)
        {
						// The selection sound plays only off the store tab, with no popup open and
						// a sound manager present.
						if (SceneManager.SoundManager)
								SceneManager.GetSoundManagerScript().OnLobbyCharSelect(GamePlay.Instance().LastSelectedCharType, transform);
        }
    }
		
    //--------------------------------------------------
    // CharacterSelect할때 대충만들기용도, 주력 캐릭터만 생성하여 준다.

    public void InitLobbySelect(int CharType)
    {
        // CreateLobbyMainChar destroys the old model as well, so this call repeats that step.
        DestroyLobbyMainChar();
        CreateLobbyMainChar(CharType, vLobbyMainCharPos);

        if (GamePlay.Instance().LobbyPanelTabIdx != Lobby_Home.PANEL_TAB.STORE)
        {
            // Unlike InitLobby, this does not check SceneManager.SoundManager or the popup state
            // before playing the sound.
            SceneManager.GetSoundManagerScript().OnLobbyCharSelect(GamePlay.Instance().LastSelectedCharType, transform);
        }
	}

    public void OnCharacterTabHaveSelect(int CharType)
    {
        // Rebuilds the main model from GamePlay's MainCharType; the CharType argument is not read.
        CreateLobbyMainChar(GamePlay.Instance().MainCharType, vLobbyMainCharPos);
    }

	public void OnCharacterTabSelect(int CharType)
	{
		// CreateCharacterTabChar does not remove an existing model, so the old one is destroyed
		// here first.
		DestroyCharacterTabChar();
		CreateCharacterTabChar(CharType, vCharacterTabCharPos);

		if (GamePlay.Instance().LobbyPanelTabIdx != Lobby_Home.PANEL_TAB.STORE)
		{
			SceneManager.GetSoundManagerScript().OnLobbyCharSelect(GamePlay.Instance().LastSelectedCharType, transform);
		}
	}

    public void ChangeArmor(int index)
    {
        if (LobbyMainChar)
        {
            // The type is read before destruction so the same character is rebuilt, picking up the
            // newly equipped armour index in CreateNewCharacter; the index argument is not read.
            int type = LobbyMainChar.GetComponent<Character>().CharacterType;
            DestroyLobbyMainChar();
            CreateLobbyMainChar(type, vLobbyMainCharPos);
        }
    }

    /// <summary>
    /// Lobby에서 메인 캐릭터 생성.
    /// </summary>
    private void CreateLobbyMainChar(int CharType, Vector3 vPos)
    {
        // Removing the previous model first keeps a single main lobby model alive.
        DestroyLobbyMainChar();
        string PlayerName = GamePlay.Instance().PlayerName;

        if (CharType != -1)
        {
            // The object is spawned at this manager's position and then moved, turned and scaled
            // below.
            bool bOk = CreateLobbyMainCharacter(PlayerName, CharType);
            if (bOk)
            {
                Vector3 AxisVector = LobbyMainChar.transform.TransformDirection(Vector3.up);
                // Turns the model a half turn about its own up axis.
                LobbyMainChar.transform.Rotate(AxisVector, 180.0f);
                LobbyMainChar.transform.position= vPos;
                float Scale = GameOption.GetLobbyMainCharacterScale();
                LobbyMainChar.transform.localScale = new Vector3(Scale, Scale, Scale);
                // Recorded only on success, so a failed create leaves the previous MainCharType in
                // place.
                GamePlay.Instance().MainCharType = CharType;
            }
            else
            {
                print("ERROR -  CreateLobbyCharacter() is Fail !!");
            }
        }
    }

    /// <summary>
    /// Lobby에서 메인 캐릭터 삭제.
    /// </summary>
    private void DestroyLobbyMainChar()
    {
        if (LobbyMainChar)
        {
            // The equipped weapon is removed explicitly before the character object itself is
            // destroyed.
            LobbyMainChar.GetComponent<Character>().DestroyCurrentEquipWeapon();
            Destroy(LobbyMainChar);
        }
    }

	private void CreateCharacterTabChar(int CharType, Vector3 vPos)
	{
		if (CharType != -1)
		{
            bool bOk = CreateCharacterTabCharacter(CharType);
			if (bOk)
			{
				Vector3 AxisVector = CharacterTabChar.transform.TransformDirection(Vector3.up);
				CharacterTabChar.transform.Rotate(AxisVector, 180.0f);
				CharacterTabChar.transform.position= vPos;
				// Overrides the sub-character scale that CreateCharacterTabObject passed to
				// InitLobbyCharacter.
				float Scale = GameOption.GetCharacterTabCharScale();
				CharacterTabChar.transform.localScale = new Vector3(Scale, Scale, Scale);
				// Written to SelectMainCharType, not MainCharType, so browsing the tab does not
				// change the main character.
				GamePlay.Instance().SelectMainCharType = CharType;
			}
		}
	}

	private void DestroyCharacterTabChar()
	{
		if (CharacterTabChar)
		{
            CharacterTabChar.GetComponent<Character>().DestroyCurrentEquipWeapon();
			Destroy(CharacterTabChar);
		}
	}
	public void CreateFriendMerceChar(int eType, string Name, uint Grade, uint Level)
	{
		// Friend mercenaries always use slot 1; the player's own mercenary uses slot 0.
		int Index = 1;
        if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
        {
			// With networking on, the given values are stored in GamePlay's SubChar[1] so
			// CallFriend can spawn the same friend in play.
			GamePlay.Instance().SubChar[Index].Name = Name;
			GamePlay.Instance().SubChar[Index].CharType = eType;
			GamePlay.Instance().SubChar[Index].Grade = Grade;
			GamePlay.Instance().SubChar[Index].Level = Level;
        }
		
        if (eType != -1)
        {
            // Slot 1 is overwritten without destroying what it holds; HideFriendMercenary clears
            // it through DestroyLobbySubChar(1).
            bool bOk = CreateLobbyCharacterObject(Index, Name, eType, false, -1);
            if (bOk)
            {
                Vector3 AxisVector = LobbySubChar[Index].transform.TransformDirection(Vector3.up);
						
                LobbySubChar[Index].transform.Rotate(AxisVector, 180.0f);
                LobbySubChar[Index].transform.position = vFriendMercPos;
                float Scale = GameOption.GetLobbySubCharacterScale();
                LobbySubChar[Index].transform.localScale = new Vector3(Scale, Scale, Scale);
            }
            else
            {
                print("ERROR -  CreateLobbyCharacter() is Fail !! Index: "+ Index);
            }
        }

	}
	
	public void CreateLobbySubChar( int idx)
	{
		// Both indices resolve to vRightPos.
		Vector3 vSubCharPos = Vector3.zero;
		if(idx == 0)
			vSubCharPos = vRightPos;
		else
			vSubCharPos = vRightPos;
			
		if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
        {
			// With networking on, SubChar[idx] is refilled from the Mercenary1 equipment slot
			// whatever idx is.
			GamePlay.Instance().SubChar[idx].Name	= GameInven.Instance.GetItemName(GameInven.EquipPosition.Mercenary1);
			GamePlay.Instance().SubChar[idx].CharType	= GameInven.Instance.GetMercenary1Type();
			GamePlay.Instance().SubChar[idx].Grade	= GameInven.Instance.GetEquipItemGrade(GameInven.EquipPosition.Mercenary1);
			GamePlay.Instance().SubChar[idx].Level	= GameInven.Instance.GetEquipItemLevel(GameInven.EquipPosition.Mercenary1);
        }

		string	Name	= GamePlay.Instance().SubChar[idx].Name;
		int		eType	= GamePlay.Instance().SubChar[idx].CharType;
		uint	Grade	= GamePlay.Instance().SubChar[idx].Grade;
		
		// A CharType of -1 means no mercenary, and nothing is spawned.
		if (eType != -1)
        {
            bool bOk = CreateLobbyCharacterObject(idx, Name, eType, false, -1);
            if (bOk)
            {
                Vector3 AxisVector = LobbySubChar[idx].transform.TransformDirection(Vector3.up);
						
                LobbySubChar[idx].transform.Rotate(AxisVector, 180.0f);
                LobbySubChar[idx].transform.position = vSubCharPos;
                float Scale = GameOption.GetLobbySubCharacterScale();
                LobbySubChar[idx].transform.localScale = new Vector3(Scale, Scale, Scale);
            }
            else
            {
                print("ERROR -  CreateLobbyCharacter() is Fail !! Index: "+ idx);
            }
        }

	}
	public void DestroyLobbySubChar( int idx)
	{
        if (LobbySubChar[idx])
        {
            LobbySubChar[idx].GetComponent<Character>().DestroyCurrentEquipWeapon();
            Destroy(LobbySubChar[idx]);
        }
        // Runs even when the slot was empty, so every call clears GamePlay's friend mercenary.
        GamePlay.Instance().ClearFriendMerc();
    }

    public void InitTutorialCharacter()
    {
        string PlayerString = "MyPlayer";
        
        // The tutorial always uses character type 0 at level 1.
        CreateGamePlayer(PlayerString, 0, 1);
    }


		
	public void InitGameCharacter()
	{
			string PlayerString = "MyPlayer";
			int CharType = GamePlay.Instance().MainCharType;
			// Needs GameNetwork's Player data to be loaded, since both the level here and the
			// armour index in CreateGamePlayer come from it.
			int Level = (int)GameNetwork.Instance().Player.PlayerLevel; 
			CreateGamePlayer(PlayerString, CharType, Level);

			int SubCharType = GamePlay.Instance().SubChar[0].CharType;
			string SubCharName = GamePlay.Instance().SubChar[0].Name;
			uint PlayerGrade = GamePlay.Instance().SubChar[0].Grade;
			// Friend slot 0 is the player's own mercenary; slot 1 is left for CallFriend.
			if (SubCharType != -1)
			{
				CreateGameFriend(0, SubCharName, SubCharType);
			}
	}
	
	void Update () 
	{
	}

    public GameObject GetFriend(int Index)
    {
        return Friend[Index];
    }
    private void CreateGamePlayer(string LabelName, int CharType, int Level)
    {
        Vector3 vPos = Vector3.zero;
        if (GamePlay.Instance().DefenceMode)
        {
            // Defence mode starts at move dummy 8; otherwise the map's first player position is
            // used.
            vPos = SceneManager.GetMapManagerScript().GetMoveDummy(8).vPosition;
        }
        else
        {
            vPos = SceneManager.GetMapManagerScript().GetPlayerPos(0);
        }

		// May be null if the armour prefab is missing, and the following lines use Player without
		// a check.
		Player = CreateNewCharacter( CharType, vPos, transform.rotation, GameNetwork.Instance().Player.EquipArmorIndex );
        // The Player component is added by name; IsPlayer, label, init and HP bar are then set up
        // in that order.
        Player.AddComponent("Player");
        Player.GetComponent<Character>().IsPlayer = true;
		Player.GetComponent<Player>().CreateLabel(LabelName);
        Player.GetComponent<Player>().InitPlayer(false);
        SceneManager.GetGUIManagerScript().CreatePlayerHPBar(Player);
    }

    public void CreateChangePlayer(Transform Trans, int CharacterType)
    {
		// Overwrites the static Player reference; the previous player object is not destroyed
		// here.
		Player = CreateNewCharacter( CharacterType, Trans.position, Trans.rotation, GameNetwork.Instance().Player.EquipArmorIndex );
        if (Player)
        {
            Player.AddComponent("Player");
            Player.GetComponent<Character>().IsPlayer = true;
            Player.GetComponent<Player>().CreateLabel("Babo");
            Player.GetComponent<Player>().InitPlayer(false);

            if (SceneManager.GUIManager)
            {
                // The old HP bar is removed before a bar is made for the new object.
                SceneManager.GetGUIManagerScript().DestroyPlayerHPBar();
                SceneManager.GetGUIManagerScript().CreatePlayerHPBar(Player);
            }
            Player.GetComponent<Player>().OnDrop();

            // The backup lets InitLobby show the pre-change character later.
            GamePlay.Instance().MainCharType_Backup = GamePlay.Instance().MainCharType;
            GamePlay.Instance().MainCharType = CharacterType;

            // Protection begins ChangePlayerShieldTime seconds after the change; with the
            // defaults, 3 s later it runs for another 3 s.
            Invoke("StartProtectChangePlayer", ChangePlayerShieldTime);
        }
    }

    

    void StartProtectChangePlayer()
    {
        Player.GetComponent<Player>().StartProtectMode(ChangePlayerProtectTime);
        // Resets the skill accumulation time at the moment protection starts.
        SkillManager.Instance.SkillAccumTime = 0.0f;
    }
	
	
	public void CallFriend()
	{
		// Spawns only when a friend type is set and the friend has not been used yet; the flags
		// below are set either way, so a second call never spawns again.
		if (GamePlay.Instance().SubChar[1].CharType != -1 && !GamePlay.Instance().IsUseFriend)
		{
			GamePlay.Instance().UseFriendMercUserID = GamePlay.Instance().SelectFriendMercUserID;
			string	Name	= GamePlay.Instance().SubChar[1].Name;
			int		eType	= GamePlay.Instance().SubChar[1].CharType;
			Vector3 vPos = new Vector3(0.0f, 0.0f, -5.0f);
		
			CreateGameFriend(1, "Friend Mercenary", eType);
			// The friend lasts 30 seconds; EndFriendMercenary then makes it escape and destroys it
			// 1 second later.
			Invoke("EndFriendMercenary", 30.0f);
		}

		GamePlay.Instance().IsUseFriend = true;
		GamePlay.Instance().IsUsingFriend = true;

		// 네트워크 Helpbuddy 체크.
		if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
		{
			// The request is sent whenever networking is on, using the friend's user ID;
			// RespHelpBuddy handles the reply.
			SingletonEx<NetworkManager>.Instance.HelpBuddy(RespHelpBuddy,null,GamePlay.Instance().UseFriendMercUserID);
		}
	}

	public NetCallback  RespHelpBuddy(params object[] args)
	{
		// Expects the user ID as args[0] and the help time as args[1].
		ulong userID 	= ParamsUtil<ulong>.GetValue(args[0]);
		uint helpTime	= ParamsUtil<uint>.GetValue(args[1]);
		
		GamePlay.sHelpTime param = new GamePlay.sHelpTime();
		param.UserID = userID;
		param.HelpTime = helpTime;
		
		// Indexer assignment, so a repeated reply for the same user overwrites the earlier entry
		// instead of throwing.
		GamePlay.Instance().HelpTimeDic[userID] = param;
		
		// Returns itself as the NetCallback.
		return RespHelpBuddy;
	}
	
	public void EndFriendMercenary()
	{
		// Friend[1] must still exist here; this path has no null check.
		Friend[1].GetComponent<FriendScript>().EndSkill();
		Friend[1].GetComponent<Character>().Escape();
		Invoke("InvokeFriendMercenary", 1.0f);
	}
	
	void InvokeFriendMercenary()
    {
		// Clears the in-use flag only, so IsUseFriend stays true and CallFriend will not spawn
		// another friend.
		GamePlay.Instance().IsUsingFriend = false;
		if (Friend[1])
			Destroy(Friend[1]);
    }
	private void CreateGameFriend(int Index, string LabelName, int CharType)
	{
            // All game friends spawn at (0, 0, -5) with this manager's rotation.
            Vector3 vPos = new Vector3(0.0f, 0.0f, -5.0f);
            Friend[Index] = (GameObject)Instantiate(Characters[CharType], vPos, transform.rotation);
            Friend[Index].AddComponent("FriendScript");
            Friend[Index].GetComponent<FriendScript>().Index = Index;
            Friend[Index].GetComponent<FriendScript>().CreateLabel(LabelName);
            Friend[Index].GetComponent<FriendScript>().InitFriend();
	}
	
	public void InitKeroroPlaton(int FriendIdx)
	{
        // Fills four slots with every type from 0 to 4 except the player's: with player type 2,
        // types 0, 1, 3, 4 go to slots 0–3.
        int MainIndex = Player.GetComponent<Character>().CharacterType;
        int Index = 0;

        for (int i = 0; i < 5; i++)
        {
            if (i != MainIndex)
            {
                CreateKeroroPlatonFriend(FriendIdx, Index, "0", i);
                Index++;
            }
        }
	}

	private void CreateKeroroPlatonFriend(int FriendIdx, int Index, string LabelName, int CharType)
	{
		// Platoon members are built at the parking point (100, 100, 100) and left inactive until
		// StartKeroroPlaton.
		Vector3 vPos = new Vector3(100.0f, 100.0f, 100.0f);
		KeroroPlaton[FriendIdx, Index] = (GameObject)Instantiate(Characters[CharType], vPos, transform.rotation);
		KeroroPlaton[FriendIdx, Index].AddComponent("FriendScript");
		KeroroPlaton[FriendIdx, Index].GetComponent<FriendScript>().Index = Index;
		KeroroPlaton[FriendIdx, Index].GetComponent<FriendScript>().CreateLabel(LabelName);
		KeroroPlaton[FriendIdx, Index].GetComponent<FriendScript>().InitBase();
        // Every member gets weapon 31.
        KeroroPlaton[FriendIdx, Index].GetComponent<FriendScript>().SetWeapon(31, 0.0f);
        KeroroPlaton[FriendIdx, Index].SetActive(false);
	}
    
	
	public void InitDoubleMercenary( int FriendIdx, string LabelName, int CharType, uint Grade )
	{
		Vector3 vPos = new Vector3(100.0f, 100.0f, 100.0f);
		// Built hidden at the parking point; StartDoubleMercenary activates and places it, and
		// EndDoubleFriend returns it there.
		DoubleFriend[FriendIdx] = (GameObject)Instantiate(Characters[CharType], vPos, transform.rotation);
		DoubleFriend[FriendIdx].AddComponent("FriendScript");
		DoubleFriend[FriendIdx].GetComponent<FriendScript>().Index = 0;
		DoubleFriend[FriendIdx].GetComponent<FriendScript>().CreateLabel(LabelName);
		DoubleFriend[FriendIdx].GetComponent<FriendScript>().IsDouble = true;
		DoubleFriend[FriendIdx].GetComponent<FriendScript>().Grade = Grade;
		DoubleFriend[FriendIdx].GetComponent<FriendScript>().InitFriend();
        DoubleFriend[FriendIdx].SetActive(false);
	}
	
	public void StartDoubleMercenary( int FriendIdx, Vector3 vPos )
	{
        DoubleFriend[FriendIdx].SetActive(true);
        DoubleFriend[FriendIdx].transform.position = vPos;
    }
	
	public void EndDoubleFriend( int FriendIdx )
	{
       DoubleFriend[FriendIdx].transform.position = new Vector3(100.0f, 100.0f, 100.0f);
       DoubleFriend[FriendIdx].SetActive(false);
	}
	public void StartKeroroPlaton( int FriendIdx )
	{
		// Expects InitKeroroPlaton to have filled all four slots of this row; the members are
		// placed at x = -5, -3, 3 and 5 on the line z = -7.
		KeroroPlaton[FriendIdx,0].SetActive(true);
		KeroroPlaton[FriendIdx,0].transform.position = new Vector3(-5.0f, 0.0f, -7.0f);
		KeroroPlaton[FriendIdx,1].SetActive(true);
		KeroroPlaton[FriendIdx,1].transform.position = new Vector3(-3.0f, 0.0f, -7.0f);
		KeroroPlaton[FriendIdx,2].SetActive(true);
		KeroroPlaton[FriendIdx,2].transform.position = new Vector3(3.0f, 0.0f, -7.0f);
		KeroroPlaton[FriendIdx,3].SetActive(true);
		KeroroPlaton[FriendIdx,3].transform.position = new Vector3(5.0f, 0.0f, -7.0f);
	}
	
	public void EndKeroroPlaton( int FriendIdx )
	{
		for (int i = 0 ; i < 4 ; i++)
		{
			GameObject friend	= KeroroPlaton[FriendIdx, i];
			// Row 0 is reset by InvokeEscape and row 1 by InvokeEscape2 after 1 second.
			if (FriendIdx == 0)
			{
				if (friend)
				{
					friend.GetComponent<Character>().Escape();
					// One Invoke is scheduled per live member, so up to four resets run; each puts
					// the same row back in the same state.
					Invoke("InvokeEscape", 1.0f);
				}
			}
			else
			{
				if (friend)
				{
					friend.GetComponent<Character>().Escape();
					Invoke("InvokeEscape2", 1.0f);
				}
			}
		}
	}
	
	void InvokeEscape()
    {
		for (int i = 0 ; i < 4 ; i++)
		{
			GameObject friend	= KeroroPlaton[0,i];
			if (friend)
			{
				// Clears IsEscape, then parks the member at (100, 100, 100) and deactivates it so
				// StartKeroroPlaton can reuse it.
				friend.GetComponent<Character>().IsEscape = false;
				friend.transform.position = new Vector3(100.0f, 100.0f, 100.0f);
				friend.SetActive(false);
			}
		}
    }
	void InvokeEscape2()
    {
		for (int i = 0 ; i < 4 ; i++)
		{
			GameObject friend	= KeroroPlaton[1,i];
			if (friend)
			{
				friend.GetComponent<Character>().IsEscape = false;
				friend.transform.position = new Vector3(100.0f, 100.0f, 100.0f);
				friend.SetActive(false);
			}
		}
    }

    private bool CreateLobbyMainCharacter(string LabelName, int CharType)
    {
        // Uses subIndex -1 because the main model is stored in LobbyMainChar rather than the
        // sub-character array.
        CreateLobbyCharacterObject(-1, LabelName, CharType, true, GameNetwork.Instance().Player.EquipArmorIndex);
        // Returns true once the call returns; the object method's own result is not passed on.
        return true;
    }

    private bool CreateCharacterTabCharacter(int CharType)
    {
        CreateCharacterTabObject(CharType, GameNetwork.Instance().Player.EquipArmorIndex);
        return true;
    }

    private GameObject CreateNewCharacter(int CharType, Vector3 Pos, Quaternion Rot, int ArmorIndex)
    {
        GameObject NewChar;
        if (ArmorIndex == -1)
        {
            NewChar = (GameObject)Instantiate(Characters[CharType], Pos, Rot);
        }
        else
        {
            // The armour prefab index moves in steps of five per armour index: CharType 2 with
            // ArmorIndex 3 reads entry 2 + 15 = 17.
            int ArmorPrefIndex = CharType + 5 * ArmorIndex;
            GameObject ArmorPref = SceneManager.GetItemManagerScript().GetArmorPref(ArmorPrefIndex);
            if (ArmorPref)
            {
                NewChar = (GameObject)Instantiate(ArmorPref, Pos, Rot);
            }
            else
            {
                // The result is null when the armour prefab is missing, and callers receive that
                // null.
                Debug.LogError("CreateNewCharacter() - 아머 생성에 실패하였습니다.");
                NewChar = null;
            }
        }
        return NewChar;
    }

    private bool CreateLobbyCharacterObject(int subIndex, string LabelName, int CharType, bool bMain, int ArmorIndex)
    {
        if (CharType == -1)
            return false;

        // Spawns at this manager's position; callers move and scale the model afterwards.
        GameObject NewChar = CreateNewCharacter(CharType, transform.position, transform.rotation, ArmorIndex);
        NewChar.AddComponent("Lobby_CharScript");
        // Only the main lobby model is flagged as the player.
        NewChar.GetComponent<Character>().IsPlayer = bMain;

        float Scale = 1.0f;
        if (bMain)
            Scale = GameOption.GetLobbyMainCharacterScale();
        else
            Scale = GameOption.GetLobbySubCharacterScale();
        NewChar.GetComponent<Lobby_CharScript>().InitLobbyCharacter(Scale);

        // The new object is stored in LobbyMainChar or LobbySubChar[subIndex] without destroying
        // the old one, so callers destroy first where needed.
        if (bMain)
            LobbyMainChar = NewChar;
        else
            LobbySubChar[subIndex] = NewChar;

        return true;
    }

    private bool CreateCharacterTabObject(int CharType, int ArmorIndex)
    {
        if (CharType == -1)
            return false;

        GameObject NewChar = CreateNewCharacter(CharType, transform.position, transform.rotation, ArmorIndex);
        NewChar.AddComponent("Lobby_CharScript");
        // The tab model is flagged as the player like the main lobby model.
        NewChar.GetComponent<Character>().IsPlayer = true;

        float Scale = GameOption.GetLobbySubCharacterScale();
        NewChar.GetComponent<Lobby_CharScript>().InitLobbyCharacter(Scale);

        CharacterTabChar = NewChar;
        return true;
    }

    /// <summary>
    /// 플레이어 변수 초기화
    /// </summary>
    public void Reset()
    {
        // Requires Player to have been created by CreateGamePlayer or CreateChangePlayer.
        Player.GetComponent<Player>().Reset();
    }

    /// <summary>
    /// 현재 플레이어의 HP를 리턴한다.
    /// </summary>
    public float GetPlayerHP()
    {
        return Player.GetComponent<Player>().HP;
    }

    public void IncCharacterHP(int incHP)
    {
        Player.GetComponent<Character>().IncHP(incHP);
        // Only Friend[0] and Friend[1] get the HP; empty or dying friends are skipped.
        for (int i = 0; i < 2; i++)
        {
            if (Friend[i] != null && !Friend[i].GetComponent<Character>().IsDying)
            {
                Friend[i].GetComponent<Character>().IncHP(incHP);
            }
        }
    }

    //-----------------------------------------------------
    // method for lobby

    public void ShowAllCharacter(bool bShow)
    {
        Player.GetComponent<Character>().SetShow(bShow);
        // Covers the Player and Friend slots 0 and 1 only.
        for (int i = 0; i < 2; i++)
        {
            GameObject friend = Friend[i];
            if (friend)
            {
                friend.GetComponent<Character>().SetShow(bShow);
            }
        }
    }
    
    public void ShowAllLobbyCharacter(bool bShow)
    {
        // Null-checks each lobby model, so this is callable before any model exists but not before
        // InitCharacterManager.
        if (LobbyMainChar != null)
            LobbyMainChar.GetComponent<Character>().SetShow(bShow);
        for (int i = 0; i < 2; i++)
        {
            GameObject friend = LobbySubChar[i];
            if (friend)
            {
                friend.GetComponent<Character>().SetShow(bShow);
            }
        }
    }

    public void ShowLobbyMainCharacter(bool bShow)
    {
        // No null check, unlike the other Show methods.
        LobbyMainChar.GetComponent<Character>().SetShow(bShow);
    }

    public void ShowCharacterTabCharacter(bool bShow)
    {
        if (CharacterTabChar)
        {
            CharacterTabChar.GetComponent<Character>().SetShow(bShow);
        }
    }

    public void ShowLobbySubCharacter(bool bShow)
    {
        for (int i = 0; i < 2; i++)
        {
            GameObject friend = LobbySubChar[i];
            if (friend)
            {
                friend.GetComponent<Character>().SetShow(bShow);
            }
        }
    }
    
    public void ShowFriendMercenary()
    {
        GameObject friend = LobbySubChar[0];
        if (friend)
        {
            friend.GetComponent<Character>().SetShow(true);
            // Moves the player's own mercenary (slot 0) to the position set aside for it beside
            // the friend mercenary.
            friend.transform.position = vMyMercePos;
        }
        
    }
    public void HideFriendMercenary()
    {
        // Clearing the selection ID means a later CallFriend sends a zero user ID unless a friend
        // is selected again.
        GamePlay.Instance().SelectFriendMercUserID = 0;

        if (LobbySubChar[1])
            DestroyLobbySubChar(1);
    }

    public void ResetMercenary()
    {
        if (LobbySubChar[0])
        {
            // Puts slot 0 back at its default position and then hides both sub models.
            LobbySubChar[0].transform.position = vRightPos;
            ShowLobbySubCharacter(false);
        }
    }

   
}
