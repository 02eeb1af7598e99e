using System.Collections.Generic;

/// <summary>
/// Play state shared by every scene: the lobby selections, the current stage (map, rounds, enemy
/// counts, result), the running scores and the timed modes. A plain object that outlives scene
/// loads. InitGame resets what belongs to one run from the lobby, InitStage what belongs to one
/// stage.
/// </summary>
public class GamePlay
{
    private static GamePlay instance = null;

    public static GamePlay Instance()
    {
        if (instance == null)
        {
            instance = new GamePlay();
        }
        return instance;
    }

    public static bool InfinityMode = false;
    public static bool IsAttackMode = false;            // fire held (or auto fire)
    public static SceneManager.SCENE LoadSceneType = SceneManager.SCENE.LOBBY_HOME;
    public static bool HelpPopup = true;                // show the help popup at the next stage start

    /// <summary>
    /// NONE is "no result yet": the stage is still being played. Callers also spell that state
    /// NULL and GOTO_PROGRESS; every spelling is the same value.
    /// </summary>
    public enum RESULT_TYPE
    {
        NONE = 0,
        VICTORY,
        LOSE,
        FINISH,

        NULL = NONE,
        GOTO_PROGRESS = NONE,
    }

    public enum COMPOSE_CHECK
    {
        ENABLE,
        LEVEL_LOW,
        EQUPED,
        MAX_GRADE,
        SELECTED,
        DIFFERENT_GRADE,
    }

    public enum Eminence
    {
        Special1 = 4,       // Dororo's character type
    }

    public struct sHelpTime
    {
        public ulong UserID;
        public uint HelpTime;
    }

    /// <summary>
    /// A mercenary taken into the stage: slot 0 is the player's own, slot 1 the friend's.
    /// </summary>
    public class sSubChar
    {
        public int CharType = -1;       // -1 = empty slot
        public string Name = string.Empty;
        public uint Grade;
        public uint Level;
        public int PassiveSkillIndex = -1;
        public int ActiveSkillIndex = -1;
        public float SkillCoolTime;
        public float AccumSkillCoolTime;
    }

    /// <summary>
    /// One of the two mercenaries picked for composing, by mercenary inventory slot.
    /// </summary>
    public class sComposeMerc
    {
        public int SlotIdx = -1;        // -1 = empty
        public uint Grade;
        public uint Level;
        public string Name = string.Empty;
    }

    const int SKILL_COUNT = 35;             // skill indices run to 34
    const uint MERC_MAX_LEVEL = 10;         // the mercenary popup shows MAX from level 10
    const uint MERC_MAX_COMPOSE_GRADE = 5;  // compose prices exist for grades 1 to 5

    // Stage flow and result
    public bool IsGamePlaying;
    public bool bPause;
    public bool ResultScene;
    public bool IsScripting;
    public bool IsShowDeadPanel;
    public bool UseDeadItem;
    public bool IsShowChangeCharacterPanel;
    public RESULT_TYPE eResultType = RESULT_TYPE.NONE;
    public float GameStartTime;
    public float GameAccumTime;
    public string strResultTime = string.Empty;
    public string MissionMessage = string.Empty;

    private bool finalBossDead;

    /// <summary>
    /// Set when the final boss of a story stage dies, which wins the stage.
    /// </summary>
    public bool FinalBossDead
    {
        get { return finalBossDead; }
        set
        {
            finalBossDead = value;
            if (value)
                eResultType = RESULT_TYPE.VICTORY;
        }
    }

    // Map and rounds
    public uint CurrentMapIndex;
    public uint MapLevel;
    public uint StartRound;
    public uint FinalRoundCount;
    public uint FinalStageCount = 1;
    public uint CurrentRoundCount;
    public uint ClearCount;
    public uint DevStartRound;
    public uint DevFinalRoundCount;
    public int SpawnCnt;
    public bool UseSpawnTable = true;
    public bool DefenceMode;
    public float ItemPopRate = 1.0f;       // 1.0 = the map's own rate

    // Enemies
    private int mobCount;
    public int BossCount;
    public float BossMaxHP;
    public float BossCurrentHP;
    public string CurrentBossName = string.Empty;
    public bool EnableShowBossGauge;
    public bool MagneticItemEnable = true;

    // Score and gold
    public uint Score;
    public uint CombatScore;
    public uint timeScore;
    public uint LevelScore;
    public uint TopScore;
    public uint Gold;
    public uint CombatGold;
    public uint RewardGold;

    // Player
    public int MainCharType;
    public int MainCharType_Backup = -1;   // the main character before an in-stage swap
    public int LastSelectedCharType;
    public string PlayerName = string.Empty;
    public float PlayerCurrentHp;           // > 0: carried into the next player build
    public int PlayerPassiveSkillIndex = -1;
    public int PlayerActiveSkillIndex = -1;
    public int PlayerActiveSkillIndex2 = -1;
    public bool IsMainWeapon = true;
    public bool IsChangingWeapon;
    public bool EnableRolling = true;
    public float AccumRollingTime;
    public bool EnableChangePlayer = true;
    public int UsedChangePlayerCnt;
    public bool VehicleExplosion;

    // Fury and timed modes
    public float FuryEnergy;
    public float RageInc = 1.0f;
    public float FuryModeAccumTime;
    public bool PlayerFuryMode;
    public bool ProtectMode;
    public bool ShieldMode;
    public bool EquipArmor;
    public bool ItemMagneticMode;
    public bool KururuMagneticMode;
    public bool FriendMagneticMode;
    public bool KeroballRapidCool;
    public bool MoaRapidCool;
    public bool DoubleMob;
    public bool FullSpeed;
    public bool WeaponFullUpMode;
    public bool UsingMindControlItem;
    public bool IsAirAttacking;
    public bool IsZionBlackhole;
    public int TrapItemCnt;

    // Consumables
    public int CurrentEquipMoaCnt;
    public uint UsedMoaCnt;
    public int CurrentEquipHPDrinkCnt;
    public int UsedHPDrinkCnt;
    public bool EnableHPDrink = true;

    // Mercenaries and skills
    public sSubChar[] SubChar = new sSubChar[] { new sSubChar(), new sSubChar() };
    public int SubCharIndex;
    public bool[,] UseSkillList = new bool[2, SKILL_COUNT];    // row = SubChar slot; the player uses row 0
    public float[] PlayerGap = new float[] { 2.0f, 3.0f };     // follow distance per SubChar slot
    public bool IsUseFriend;
    public bool IsUsingFriend;
    public float AccumTimeFriendMerc;
    public ulong UseFriendMercUserID;
    public ulong SelectFriendMercUserID;
    public Dictionary<ulong, sHelpTime> HelpTimeDic = new Dictionary<ulong, sHelpTime>();

    // Dev and cheat values
    public uint CheatLevel;
    public uint CheatMercenaryLevel;
    public uint CheatMercenaryGrade;
    public uint CheatWeaponLevel;

    // Lobby selections
    public Lobby_Home.PANEL_TAB LobbyPanelTabIdx = Lobby_Home.PANEL_TAB.HOME;
    public Lobby_Home.POPUP LobbyPopupIndex = Lobby_Home.POPUP.NONE;
    public QuestData.QUEST_TAB CurrentQuestTab = QuestData.QUEST_TAB.EVENT;
    public MissionManager.VIEW_TYPE CurrentViewType = MissionManager.VIEW_TYPE.ALL;
    public int SelectInventoryTab;          // 0 weapon, 1 armor, 2 jewel, 3 vehicle
    public int SelectInvenWeaponSlotIdx = -1;
    public int SelectInvenArmorSlotIdx = -1;
    public int SelectInvenJewelSlotIndex = -1;
    public int SelectInvenVehicleSlotIndex = -1;
    public uint SelectInvenWeaponId;
    public uint SelectInvenArmorId;
    public int SelectInvenJewelIndex = -1;
    public int SelectInvenVehicleIndex = -1;
    public int EquipWeaponClickIdx = -1;
    public uint SelectWeaponShopID;
    public uint SelectArmorShopID;
    public int ShopListFocusIndex = -1;
    public int ShopItemFocusSlotIndex;
    public int MissionTabItemIndex = -1;
    public int SelectMainCharType;
    public int SelectMercenarySlotIndex = -1;
    public int SelectRenderChar = -1;
    public int ClickSkillIndex = -1;
    public int LoginCount;
    public int[] HaveCharacter = new int[] { 1, 0, 0, 0, 0 };  // offline ownership of the five heroes, 1 = owned
    public sComposeMerc[] ComposeMerc = new sComposeMerc[] { new sComposeMerc(), new sComposeMerc() };
    public bool IsMercComposing;
    public bool IsCashBuy;
    public bool IsShowNoticePopup;
    public bool EnableLoginEventPopup;
    public bool EnableShowTutorialPopup;
    public string strBuyResult = string.Empty;
    public uint PreExp;         // exp and level when the stage started, for the result's level-up check
    public uint PreLevel;

    private HashSet<uint> clearMaps = new HashSet<uint>();

    /// <summary>
    /// Resets what belongs to one run from the lobby. Lobby selections, mercenaries and the main
    /// character stay; a character swapped in during the last stage is swapped back.
    /// </summary>
    public void InitGame()
    {
        if (MainCharType_Backup != -1)
        {
            MainCharType = MainCharType_Backup;
            MainCharType_Backup = -1;
        }

        UsedMoaCnt = 0;
        UsedHPDrinkCnt = 0;
        UsedChangePlayerCnt = 0;
        EnableChangePlayer = true;
        VehicleExplosion = false;
        UseDeadItem = false;
        PlayerCurrentHp = 0;
        RageInc = 1.0f;

        Score = 0;
        timeScore = 0;
        LevelScore = 0;
        Gold = 0;
        RewardGold = 0;
        ClearCount = 0;
    }

    /// <summary>
    /// Resets what belongs to one stage. Runs before the stage scene loads, so the map's rounds are
    /// not known yet; dev-set values (rage, map level, Dev*) are kept.
    /// </summary>
    public void InitStage()
    {
        CurrentRoundCount = 0;
        mobCount = 0;
        BossCount = 0;

        eResultType = RESULT_TYPE.NONE;
        finalBossDead = false;
        ResultScene = false;
        IsGamePlaying = false;
        bPause = false;
        IsScripting = false;
        IsShowDeadPanel = false;
        IsShowChangeCharacterPanel = false;
        GameStartTime = 0;
        GameAccumTime = 0;
        strResultTime = string.Empty;
        MissionMessage = string.Empty;

        BossMaxHP = 0;
        BossCurrentHP = 0;
        CurrentBossName = string.Empty;
        EnableShowBossGauge = false;
        MagneticItemEnable = true;

        CombatScore = 0;
        CombatGold = 0;

        IsMainWeapon = true;
        IsChangingWeapon = false;
        EnableRolling = true;
        AccumRollingTime = 0;
        EnableHPDrink = true;

        FuryEnergy = 0;
        FuryModeAccumTime = 0;
        PlayerFuryMode = false;
        ProtectMode = false;
        ShieldMode = false;
        EquipArmor = false;
        ItemMagneticMode = false;
        KururuMagneticMode = false;
        FriendMagneticMode = false;
        KeroballRapidCool = false;
        MoaRapidCool = false;
        DoubleMob = false;
        FullSpeed = false;
        WeaponFullUpMode = false;
        UsingMindControlItem = false;
        IsAirAttacking = false;
        IsZionBlackhole = false;

        System.Array.Clear(UseSkillList, 0, UseSkillList.Length);
        IsUseFriend = false;
        IsUsingFriend = false;
        AccumTimeFriendMerc = 0;

        PreExp = GetPlayerExp();
        PreLevel = GetPlayerLevel();
    }

    /// <summary>
    /// The first round of a stage is the map's start round (or the dev start round); later calls
    /// advance by one.
    /// </summary>
    public void IncRoundCount()
    {
        if (CurrentRoundCount == 0)
        {
            CurrentRoundCount = (DevStartRound > 0) ? DevStartRound : StartRound;
            if (CurrentRoundCount == 0)
                CurrentRoundCount = 1;

            if (!InfinityMode && DevFinalRoundCount > 0)
                FinalRoundCount = DevFinalRoundCount;
        }
        else
        {
            CurrentRoundCount++;
        }
    }

    public void IncMobCount()
    {
        mobCount++;
    }

    public void DecMobCount()
    {
        mobCount--;
    }

    public int GetMobCount()
    {
        return mobCount;
    }

    public void IncBossCount()
    {
        BossCount++;
    }

    // A boss's split twin dies without having been counted, so the count stops at 0.
    public void DecBossCount()
    {
        if (BossCount > 0)
            BossCount--;
    }

    public int GetBossCount()
    {
        return BossCount;
    }

    public void IncSocre(uint score)
    {
        Score += score;
    }

    public void IncCombatScore(uint score)
    {
        CombatScore += score;
    }

    public void IncTimeSocre(uint score)
    {
        timeScore += score;
    }

    public void IncGold(uint gold)
    {
        Gold += gold;
    }

    public void IncCombatGold(uint gold)
    {
        CombatGold += gold;
    }

    public uint GetTotalScore()
    {
        return Score + timeScore + LevelScore;
    }

    /// <summary>
    /// True while the player's row or a mercenary's row has the skill on.
    /// </summary>
    public bool IsUseSkill(int skillIndex)
    {
        return UseSkillList[0, skillIndex] || UseSkillList[1, skillIndex];
    }

    uint GetPlayerExp()
    {
        // The profile's exp, or the local player record while the profile has none.
        uint exp = GameUsers.Instance().PlayerGameInfo.Exp;
        if (exp == 0)
            exp = GameNetwork.Instance().Player.Exp;
        return exp;
    }

    /// <summary>
    /// Offline, a dev-set level wins; otherwise the level comes from the exp table.
    /// </summary>
    public uint GetPlayerLevel()
    {
        if (!SingletonEx<NetworkManager>.Instance.enabledNetwork && CheatLevel > 0)
            return CheatLevel;

        ExpData.Instance.Load();
        return ExpData.Instance.GetLevel(GetPlayerExp());
    }

    public uint GetMercenaryGrade(int slot)
    {
        if (!SingletonEx<NetworkManager>.Instance.enabledNetwork && CheatMercenaryGrade > 0)
            return CheatMercenaryGrade;
        return SubChar[slot].Grade;
    }

    public uint GetMercenaryLevel(int slot)
    {
        if (!SingletonEx<NetworkManager>.Instance.enabledNetwork && CheatMercenaryLevel > 0)
            return CheatMercenaryLevel;
        return SubChar[slot].Level;
    }

    /// <summary>
    /// Damage multiplier of a mercenary: +10% per grade and +2% per level above 1.
    /// </summary>
    public float GetAttackPowerRate(uint grade, uint level)
    {
        float rate = 1.0f;
        if (grade > 1)
            rate += 0.1f * (grade - 1);
        if (level > 1)
            rate += 0.02f * (level - 1);
        return rate;
    }

    /// <summary>
    /// Copies the equipped costume's level into the player record (0 when none is equipped).
    /// </summary>
    public void SetArmorLevel()
    {
        GameNetwork.Instance().Player.EquipArmorLevel = SingletonCShap<GameInven>.Instance.GetEquipItemLevel(GameInven.EquipPosition.Costume);
    }

    /// <summary>
    /// Empties the friend's mercenary slot and forgets the friend picked for it.
    /// </summary>
    /// <summary>
    /// Sub slot 1 also holds the player's second mercenary: only a friend's mercenary is taken out of it.
    /// </summary>
    public void ClearFriendMerc()
    {
        if (SelectFriendMercUserID != 0)
            SubChar[1] = new sSubChar();
        SelectFriendMercUserID = 0;
        UseFriendMercUserID = 0;
    }

    public MapData.MODE GetCurrentGameMode()
    {
        return SingletonCShap<MapData>.Instance.GetGameMode(CurrentMapIndex);
    }

    public MapData.DIFFICULT GetCurrentGameDiffcult()
    {
        return SingletonCShap<MapData>.Instance.GetMapDifficult(CurrentMapIndex);
    }

    public ushort GetCurrentMapGroupID()
    {
        return SingletonCShap<MapData>.Instance.GetGroupID(CurrentMapIndex);
    }

    public bool IsClearMap(uint mapID)
    {
        return clearMaps.Contains(mapID);
    }

    /// <summary>
    /// Records a cleared map (from the server's clear list or a won stage).
    /// </summary>
    public void AddClearMap(uint mapID)
    {
        clearMaps.Add(mapID);
    }

    /// <summary>
    /// The highest difficulty cleared among the group's maps; None when none is cleared.
    /// </summary>
    public MapData.DIFFICULT GetFinalGroupClearMap(ushort groupID)
    {
        MapData.DIFFICULT best = MapData.DIFFICULT.None;
        List<uint> maps = SingletonCShap<MapData>.Instance.GetGroupMapInfo(groupID);
        if (maps != null)
        {
            foreach (uint mapID in maps)
            {
                MapData.DIFFICULT difficult = SingletonCShap<MapData>.Instance.GetMapDifficult(mapID);
                if (IsClearMap(mapID) && difficult > best)
                    best = difficult;
            }
        }
        return best;
    }

    static ItemData.INVEN_TYPE GetInvenTypeByTab(int tab)
    {
        switch (tab)
        {
            case 0: return ItemData.INVEN_TYPE.WEAPON;
            case 1: return ItemData.INVEN_TYPE.ARMOR;
            case 2: return ItemData.INVEN_TYPE.JEWEL;
            case 3: return ItemData.INVEN_TYPE.VEHICLE;
        }
        return ItemData.INVEN_TYPE.NONE;
    }

    int GetSelectSlotByTab(int tab)
    {
        switch (tab)
        {
            case 0: return SelectInvenWeaponSlotIdx;
            case 1: return SelectInvenArmorSlotIdx;
            case 2: return SelectInvenJewelSlotIndex;
            case 3: return SelectInvenVehicleSlotIndex;
        }
        return -1;
    }

    /// <summary>
    /// Name of the item selected in the given inventory tab.
    /// </summary>
    public string GetInvenItemNameByTable(int tab)
    {
        return SingletonCShap<GameInven>.Instance.GetItemName(GetInvenTypeByTab(tab), GetSelectSlotByTab(tab));
    }

    /// <summary>
    /// Level of the item at a slot of the inventory tab being shown.
    /// </summary>
    public uint GetInvenSlotWeaponLevel(int slot)
    {
        return SingletonCShap<GameInven>.Instance.GetItemLevel(GetInvenTypeByTab(SelectInventoryTab), slot);
    }

    public uint GetSelectInvenSlotWeaponLevel()
    {
        return SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.WEAPON, SelectInvenWeaponSlotIdx);
    }

    public void InitComposeMerc()
    {
        for (int i = 0; i < ComposeMerc.Length; i++)
        {
            ComposeMerc[i] = new sComposeMerc();
        }
    }

    /// <summary>
    /// Checks the mercenary at an inventory slot for composing. Two mercenaries of one grade, both
    /// at max level and not equipped, can be composed. When it passes it takes the first free
    /// compose slot (the second one when both are taken).
    /// </summary>
    public COMPOSE_CHECK CheckComposeMerc(int slotIdx)
    {
        GameInven inven = SingletonCShap<GameInven>.Instance;

        if (ComposeMerc[0].SlotIdx == slotIdx || ComposeMerc[1].SlotIdx == slotIdx)
            return COMPOSE_CHECK.SELECTED;

        if (inven.IsEquipItem(ItemData.INVEN_TYPE.MERCENARY, slotIdx))
            return COMPOSE_CHECK.EQUPED;

        uint grade = inven.GetItemGrade(ItemData.INVEN_TYPE.MERCENARY, slotIdx);
        if (grade > MERC_MAX_COMPOSE_GRADE)
            return COMPOSE_CHECK.MAX_GRADE;

        // The shown level is the higher of the stored one and the one earned by exp.
        uint level = inven.GetItemLevel(ItemData.INVEN_TYPE.MERCENARY, slotIdx);
        uint expLevel = ExpData.Instance.GetLevel(inven.GetItemExp(ItemData.INVEN_TYPE.MERCENARY, slotIdx));
        if (expLevel > level)
            level = expLevel;
        if (level < MERC_MAX_LEVEL)
            return COMPOSE_CHECK.LEVEL_LOW;

        int free = (ComposeMerc[0].SlotIdx == -1) ? 0 : 1;
        int other = 1 - free;
        if (ComposeMerc[other].SlotIdx != -1 && ComposeMerc[other].Grade != grade)
            return COMPOSE_CHECK.DIFFERENT_GRADE;

        ComposeMerc[free].SlotIdx = slotIdx;
        ComposeMerc[free].Grade = grade;
        ComposeMerc[free].Level = level;
        ComposeMerc[free].Name = inven.GetItemName(ItemData.INVEN_TYPE.MERCENARY, slotIdx);
        return COMPOSE_CHECK.ENABLE;
    }
}
