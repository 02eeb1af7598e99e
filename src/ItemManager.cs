/*
 * Manages items for a round. InitItemManager loads item and shop data and, when online, copies
 * potion and equipment counts into GameNetwork. InitStoreItem then caps how many Moa and HP drinks
 * this round may use. Field items and keroballs spawn on coroutines that wait a random time and
 * then restart themselves by name. Timed modes set GamePlay flags and schedule their end with
 * Invoke: stackable ones count active pickups so the flag clears only when the last timer ends,
 * and the others cancel and reschedule. Air attacks reuse a bomb pool, so InitAirAttack must run
 * before any air attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDataEditor;

public class ItemManager : Singleton<ItemManager>
{
    /// <summary>
    /// Mode durations in seconds, passed to Invoke as the delay before the matching End method
    /// runs.
    /// </summary>
    public const float SHOTGUN_TIME = 10.0f;
    public const float SHIELD_TIME = 7.0f;
    public const float MAGNETIC_TIME = 10.0f;
    public const float FURY_TIME = 10.0f;
    public const float TRAP_TIME = 8.0f;
    public const float WEAPON_TIME = 10.0f;

    /// <summary>
    /// Size of the bomb pool and number of bombs dropped per air attack.
    /// </summary>
    public const uint MaxDropBombCount = 20;

    /// <summary>
    /// RANDOM (-1) means no override. The real kinds count from 0, so MAX equals the number of
    /// kinds and serves as the exclusive upper bound for random rolls.
    /// </summary>
    public enum KEROBALL
    {
        RANDOM = -1,
        FROZEN,
        AIR_ATTACK,
        MIND_CONTROL,
        AIR_ATTACK2,
        MAX
    }

    public enum SHIELD
    {
        RANDOM = -1,
        ARMOR,
        PROTECT,
        MAX
    }

    /// <summary>
    /// Real values are used as indexes into FieldItemList in ProcessFieldItem, so that array's
    /// order must follow this enum.
    /// </summary>
    public enum FIELD_ITEM
    {
        RANDOM = -1,
        SHIELD,
        MAGNETIC,
        KEROBALL,
        FULLUP_WEAPON,
        FULL_SPEED,
        KEROBALL2,
        MAX
    }

    /// <summary>
    /// In this class only Ready and Cool are ever assigned; Cool blocks MoaArmageddon until
    /// SetEnableMoaArmageddon runs.
    /// </summary>
    public enum Moa_State
    {
        Ready,
        Cool,
        Destroy,
        End
    }

    public uint WeaponFullupLevel = 32-1;     // Weapon Fullup
    public float FullUpSpeed = 5.0f;            // FullUP Speed
    public KEROBALL KeroballItem = KEROBALL.RANDOM;
    public SHIELD ShieldItem = SHIELD.RANDOM;
    public FIELD_ITEM FieldItem = FIELD_ITEM.RANDOM;
    public GameObject[] Armor;
    public GameObject[] FieldItemList;
    public GameObject ItemSpawnPref;
    public GameObject DropMoneyPref;
    public GameObject DropMoney2Pref;
    public GameObject DropMoney3Pref;
    public GameObject BombPref;
    public GameObject prefDropshipBomber;
    public GameObject prefDinamite;
    public GameObject prefDinamiteRadius;
    public GameObject prefKeroball;
    /// <summary>
    /// Spawn rate for field items and keroballs. The random wait runs from 10 seconds up to 100 /
    /// PopRate, so the default 2 gives 10 to 50 seconds. InitFieldItem overwrites it.
    /// </summary>
    float PopRate = 2.0f;
    public GameObject[] VehicleList;
    public int HPDrinkValue;
    public Moa_State eMoaState { get; set; }
    public bool EnableTrap = true;
    /// <summary>
    /// Count pickups whose end timers are still pending. A mode's GamePlay flag is cleared only
    /// when its counter falls to zero.
    /// </summary>
    private int ShieldItemCnt = 0;
    private int MagneticItemCnt = 0;
    private int FuryItemCnt = 0;
    private int WeaponItemCnt = 0;
    private int MindControlCnt = 0;
    /// <summary>
    /// Filled by InitAirAttack and handed out in turn by FireBomb.
    /// </summary>
    private GameObject[] DropBombArray = new GameObject[MaxDropBombCount];

    public void Start()
    {
        eMoaState = Moa_State.Ready;
    }
    /// <summary>
    /// Must run before InitStoreItem, because InitStoreItem reads GameNetwork Item.HPDrink, which
    /// is set here only when the network is enabled. Equipment indexes are copied only for slots
    /// that hold an item.
    /// </summary>
    public void InitItemManager()
    {
        SingletonCShap<ItemData>.Instance.Load();
        SingletonCShap<ShopData>.Instance.ParseStoreItem();

        if (GameOption.UseArmor)
        {
            InvenItemData.Instance().ParseInvenItem();
        }

        if (NetworkManager.Instance.enabledNetwork == true)
        { // 네트워크 접속상태이면 
            GameNetwork.Instance().Item.HPDrink = (int)GameInven.Instance.GetHPPotionCount();
            if (GameInven.Instance.IsExistsEquipItem(GameInven.EquipPosition.Costume))
            {
                GameNetwork.Instance().Player.EquipArmorIndex = GameInven.Instance.GetArmorType();
            }

            if (GameInven.Instance.IsExistsEquipItem(GameInven.EquipPosition.Jewelry))
            {
                GameNetwork.Instance().Player.EquipJewelIndex = GameInven.Instance.GetJewelryType();
            }

            if (GameInven.Instance.IsExistsEquipItem(GameInven.EquipPosition.Vehicle))
            {
                GameNetwork.Instance().Player.EquipVehicleIndex = GameInven.Instance.GetVehicleType();
            }
        }
    }

    public void StartBoxWord()
    {
        StartCoroutine("ProcessBoxWord");
    }

    public void EndBoxWord()
    {
        StopCoroutine("ProcessBoxWord");
    }


    public void StartKeroball()
    {
        StartCoroutine("ProcessKeroball");
    }

    /// <summary>
    /// Waits a random time, spawns one keroball at a random point in a 12 by 12 square around the
    /// world origin at height 0.3, then starts a fresh copy of itself.
    /// </summary>
    IEnumerator ProcessKeroball()
    {
        float MaxTime = 100.0f / PopRate;
        float PopTime = Random.Range(10.0f, MaxTime);
        yield return new WaitForSeconds(PopTime);

        {

            Vector3 vSpawnPos = Vector3.zero;

            float PopRange = 6.0f;

            vSpawnPos.x = Random.Range(-PopRange, PopRange);
            vSpawnPos.y = 0.3f;
            vSpawnPos.z = Random.Range(-PopRange, PopRange);

            GameObject keroball = (GameObject)GameObject.Instantiate(prefKeroball, vSpawnPos, prefKeroball.transform.rotation);
            if (SceneManager.EffectManager)
            {
                SceneManager.GetEffectManagerScript().OnCloneShadow(keroball, 0);
            }
        }

        // Restarting by name rather than looping means StopCoroutine("ProcessKeroball") in
        // EndKeroball always finds the running instance.
        StartCoroutine("ProcessKeroball");
    }

    public void EndKeroball()
    {
        StopCoroutine("ProcessKeroball");
    }


    public void StartFieldItem()
    {
        StartCoroutine("ProcessFieldItem");
    }

    /// <summary>
    /// Works like ProcessKeroball but spawns an entry from FieldItemList. With LuckyDay active,
    /// PopRate is multiplied by the skill percent, so PopRate 2 with percent 1.5 gives 3 and the
    /// longest wait drops from 50 to about 33 seconds. The skill check happens once per cycle,
    /// before each wait.
    /// </summary>
    IEnumerator ProcessFieldItem()
    {
        int skillIdx = (int)(GlobalVars.SkillIndex.LuckyDay);

        float NewPopRate = PopRate;
        if (GamePlay.Instance().IsUseSkill(skillIdx) == true)
        {
            float Per = SkillData.Instance().GetPercentByIndex(skillIdx);
            float NewRate = (PopRate) * Per;

            NewPopRate = NewRate;
        }

        float MaxTime = 100.0f / NewPopRate;
        float PopTime = Random.Range(10.0f, MaxTime);
        yield return new WaitForSeconds(PopTime);

        int itemType;
        // A fixed FieldItem setting replaces the roll and is used directly as the list index.
        if (FieldItem == FIELD_ITEM.RANDOM)
        {
            itemType = Util.GetRandomNoSame(0, (int)FIELD_ITEM.MAX);
        }
        else
        {
            itemType = (int)FieldItem;
        }

        // In infinity mode, or when the magnet is disabled, a rolled MAGNETIC becomes KEROBALL;
        // every other type passes through unchanged.
        if ((GamePlay.InfinityMode == true) || (GamePlay.Instance().MagneticItemEnable == false))
        {
            if (itemType == (int)ItemManager.FIELD_ITEM.MAGNETIC)
            {
                itemType = (int)ItemManager.FIELD_ITEM.KEROBALL;
            }
        }

        {
            Vector3 vSpawnPos = Vector3.zero;

            float PopRange = 6.0f;

            vSpawnPos.x = Random.Range(-PopRange, PopRange);
            vSpawnPos.y = 0.3f;
            vSpawnPos.z = Random.Range(-PopRange, PopRange);

            // Once the final boss is dead the timer keeps cycling but spawns nothing.
            if (GamePlay.Instance().FinalBossDead == false)
            {
                GameObject fieldItem = (GameObject)GameObject.Instantiate(FieldItemList[itemType], vSpawnPos, FieldItemList[itemType].transform.rotation);

	            if (SceneManager.EffectManager)
	            {
		            SceneManager.GetEffectManagerScript().OnCloneShadow(fieldItem, 0);
	            }
			}
        }

        StartCoroutine("ProcessFieldItem");
    }

    public void EndFieldItem()
    {
        StopCoroutine("ProcessFieldItem");
    }

    /// <summary>
    /// Sets this round's usable Moa and drink counts. Each count is the smaller of the owned amount
    /// and a cap (5 for Moa, 3 for drinks), minus what was already used. For example, 8 Moa owned
    /// with 2 used gives 5 - 2 = 3, and 2 drinks owned with none used gives 2.
    /// </summary>
    public void InitStoreItem()
    {
        uint SkillMoaCount = GameInven.Instance.GetSkillMoaCount();

        uint MaxMoaCnt = 3;

        if (SkillMoaCount > 5)
        {
            MaxMoaCnt = 5 - GamePlay.Instance().UsedMoaCnt;
        }
        else
        {
            MaxMoaCnt = SkillMoaCount - GamePlay.Instance().UsedMoaCnt;
        }
        if (MaxMoaCnt < 0) MaxMoaCnt = 0;

        GamePlay.Instance().CurrentEquipMoaCnt = (int)MaxMoaCnt;


        int PlayerMax = GameNetwork.Instance().Item.HPDrink;
        int MaxDrink = 3;
        if (PlayerMax > 3)
        {
            MaxDrink = 3 - GamePlay.Instance().UsedHPDrinkCnt;
        }
        else
        {
            MaxDrink = PlayerMax - GamePlay.Instance().UsedHPDrinkCnt;
        }
        // Drinks use a signed int, so overuse clamps here: 2 owned with 3 used gives -1, which
        // becomes 0.
        if (MaxDrink < 0) MaxDrink = 0;

        GamePlay.Instance().CurrentEquipHPDrinkCnt = MaxDrink;
    }

    /// <summary>
    /// An ItemPopRate of exactly 1.0 means use the current map's rate; any other value overrides
    /// it. Every call starts another spawn coroutine, so it should run once per round.
    /// </summary>
    public void InitFieldItem()
    {
        float SettingPer = GamePlay.Instance().ItemPopRate;
        if (SettingPer != 1.0f)
        {
            PopRate = SettingPer;
        }
        else
        {
            PopRate = SingletonCShap<MapData>.Instance.GetPopRate(GamePlay.Instance().CurrentMapIndex);
        }

        StartFieldItem();
    }

    void Update()
    {
    }

    GameObject goProtectModeEff;
    GameObject goEffFullupWeapon;

    /// <summary>
    /// Ignored during fury mode. Each pickup raises the counter and schedules its own end 10
    /// seconds later, so pickups at 0 and 3 seconds keep the mode on until 13 seconds.
    /// </summary>
    public void StartFullUpWeapon()
    {
        if (GamePlay.Instance().PlayerFuryMode)
        { // 분노의 힘이 나온 상태일 경우
            return;
        }

        WeaponItemCnt++;

        GamePlay.Instance().WeaponFullUpMode = true;
        // Called after the flag is set, so the weapon reset already sees WeaponFullUpMode as true.
        CharacterManager.Player.GetComponent<Character>().ResetWeapon();
        Invoke("EndFullupWeapon", WEAPON_TIME);

        SceneManager.GetEffectManagerScript().OnItemFullUpWeapon();
    }

    void EndFullupWeapon()
    {
        WeaponItemCnt--;

        if (WeaponItemCnt <= 0)
        {
            GamePlay.Instance().WeaponFullUpMode = false;
            // During fury mode the weapon is left untouched when full-up ends.
            if (GamePlay.Instance().PlayerFuryMode == false)
            {
                CharacterManager.Player.GetComponent<Character>().ResetWeapon();
            }
        }
    }

    /// <summary>
    /// Cancels every pending end timer and ends the mode at once, however many pickups stacked.
    /// </summary>
    public void ImmEndFullupWeapon()
    {
        CancelInvoke("EndFullupWeapon");
        // Set to 1 so the single EndFullupWeapon call below brings the counter to zero and clears
        // the mode.
        WeaponItemCnt = 1;
        EndFullupWeapon();
    }

    public void StartShieldItem(bool bFury)
    {
        if (GamePlay.Instance().PlayerFuryMode)
        { // 분노의 힘이 나온 상태일 경우
            return;
        }

        ShieldItemCnt++;

        // The shield effect needs both an effect manager and a player, but ShieldMode and its end
        // timer are set either way.
        if (SceneManager.EffectManager)
        {
            GameObject player = CharacterManager.Player;
            if (player)
            {
                Transform parent = player.GetComponent<Player>().Bip01_Pelvis;
                SceneManager.GetEffectManagerScript().OnEntityShield(player, parent, SHIELD_TIME, 1.0f, 0.4f);
            }
        }

        GamePlay.Instance().ShieldMode = true;
        Invoke("EndShieldItem", SHIELD_TIME);
    }

    void EndShieldItem()
    {
        ShieldItemCnt--;

        if (ShieldItemCnt <= 0)
        {
            GamePlay.Instance().ShieldMode = false;
            ShieldItemCnt = 0;
        }
    }

    /// <summary>
    /// Counter, flag and end timer are set only when a player exists, so a pickup with no player
    /// has no lasting effect.
    /// </summary>
    public void StartMagneticTime()
    {
        if (SceneManager.CharacterManager)            
        {
            GameObject player = CharacterManager.Player;
            if (player)
            {
                SceneManager.GetEffectManagerScript().OnItemMagnetic(MAGNETIC_TIME, player);
                MagneticItemCnt++;
                GamePlay.Instance().ItemMagneticMode = true;
                Invoke("EndMagneticTime", MAGNETIC_TIME);
            }
        }
    }

    void EndMagneticTime()
    {
        GameObject player = CharacterManager.Player;

        MagneticItemCnt--;

        if (MagneticItemCnt <= 0)
        {
            GamePlay.Instance().ItemMagneticMode = false;
            MagneticItemCnt = 0;
        }
    }

    /// <summary>
    /// Only one armor at a time, and no timer is set here; it lasts until EndArmor is called.
    /// </summary>
    public void StartArmor()
    {
        if (GamePlay.Instance().EquipArmor)
        {
            return;
        }

        GamePlay.Instance().EquipArmor = true;

        GameObject player = CharacterManager.Player;
        Transform parent = player.GetComponent<Player>().Bip01_Pelvis;

        SceneManager.GetEffectManagerScript().OnArmorEffect(player, parent);
    }

    public void EndArmor()
    {
        GamePlay.Instance().EquipArmor = false;
        SceneManager.GetEffectManagerScript().OnEndArmorEffect();
    }

    public void ItemPlayerHP()
    {
        if (SceneManager.CharacterManager)
        {
            GameObject player = CharacterManager.Player;
            player.GetComponent<Character>().IncHP(1);
        }
    }

    /// <summary>
    /// A pickup while rapid cool is already active is ignored, not extended. CancelInvoke clears
    /// any pending end before the new one is scheduled.
    /// </summary>
    public void StartKeroballRapidCool(float time)
    {
        if (GamePlay.Instance().KeroballRapidCool)
        {
            return;
        }

        bool bPass = true;
        
        if (bPass)
        {
            GamePlay.Instance().KeroballRapidCool = true;
            CancelInvoke("EndKeroballRapidCool");
            Invoke("EndKeroballRapidCool", time);
            SceneManager.GetEffectManagerScript().OnItemRapidCool();
        }
    }

    /// <summary>
    /// Same rule as keroball rapid cool. MoaArmageddon uses it with a 1-second duration.
    /// </summary>
    public void StartMoaRapidCool(float time)
    {
        if (GamePlay.Instance().MoaRapidCool)
        {
            return;
        }

        GamePlay.Instance().MoaRapidCool = true;
        CancelInvoke("EndMoaRapidCool");
        Invoke("EndMoaRapidCool", time);
    }

    void EndKeroballRapidCool()
    {
        GamePlay.Instance().KeroballRapidCool = false;
    }

    void EndMoaRapidCool()
    {
        GamePlay.Instance().MoaRapidCool = false;
    }

    /// <summary>
    /// Does nothing when there is no player, the player is dying or dead, or the round is in its
    /// result stage. In the tutorial it acts only when GetCurrentType returns 7, and it clears that
    /// step before going on.
    /// </summary>
    public void MoaArmageddon()
    {
        GameObject player = CharacterManager.Player;
        if (player == null)
        {
            return;
        }
        if (player.GetComponent<GameEntity>().IsDying 
            || player.GetComponent<GameEntity>().IsDead)
        {
            return;
        }

        if (GamePlay.Instance().ResultScene)
        {
            return;
        }

        if (GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NULL)
        {
            return;
        }

        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
        { // 튜토리얼에서 스킵불가능한 부분이면 동작을 막는다~~
            uint type = Singleton<TutorialScene>.Instance.GetCurrentType();
            if (type != 7)
            {
                return;
            }

            Singleton<TutorialScene>.instance.ClearStep();
        }

        // Usable only in the Ready state. UnlimitItem skips the count check. On use the state
        // becomes Cool and returns to Ready 5 seconds later, apart from the 1-second MoaRapidCool.
        bool bPass = true;
        if (eMoaState == Moa_State.Ready)
        {
            if (GameOption.UnlimitItem == false)
            {
                if (GamePlay.Instance().CurrentEquipMoaCnt <= 0)
                {
                    bPass = false;
                }
            }

            if (bPass)
            {
                StartMoaRapidCool(1.0f);
                eMoaState = Moa_State.Cool;

                // Both the per-round count and the network inventory go down by one, and each is
                // clamped at zero.
                GamePlay.Instance().UsedMoaCnt++;
                GamePlay.Instance().CurrentEquipMoaCnt--;
                if (GamePlay.Instance().CurrentEquipMoaCnt <= 0)
                {
                    GamePlay.Instance().CurrentEquipMoaCnt = 0;
                }

                GameNetwork.Instance().Item.AngolMois--;
                if (GameNetwork.Instance().Item.AngolMois < 0)
                {
                    GameNetwork.Instance().Item.AngolMois = 0;
                }

                PlayMOnMoaArmageddon();

                // Mission progress is counted only in the GAME scene and only when a
                // MissionManager instance exists.
                if ((Singleton<SceneManager>.instance.SceneType == SceneManager.SCENE.GAME) && (Singleton<MissionManager>.Instance))
                {
                    uint CondIndex = 100004;
                    Singleton<MissionManager>.Instance.IncCondValueCnt(CondIndex, 1, true);
                }

                Invoke("SetEnableMoaArmageddon", 5.0f);
            }
        }
    }

    void PlayMOnMoaArmageddon()
    {
        SceneManager.GetEffectManagerScript().OnItemMoaArmageddon();
        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnMoaArmageddon(this.transform);
        }
    }

    void SetEnableMoaArmageddon()
    {
        eMoaState = Moa_State.Ready;
    }

    public void CreateDropMoney(Transform Trans, int gold)
    {
        GameObject money = (GameObject)GameObject.Instantiate(DropMoneyPref, Trans.position, Trans.rotation);
        money.GetComponent<MoneyScript>().gold = gold;

        if (SceneManager.EffectManager)
        {
            SceneManager.GetEffectManagerScript().OnMoneyShadow(money, 0);
        }
    }

    /// <summary>
    /// Scatters coins around the world origin, not around the boss. By default there are 30
    /// one-gold coins and 5 mid coins within plus or minus 5 units, plus a medal worth half the
    /// gold. The mid coins share the other half, less the small coins. For example, gold 1000 gives
    /// a medal of 500 and mid coins of (500 - 30) / 5 = 94 each. Integer division can drop a
    /// remainder.
    /// </summary>
    public void CreateBossDropMoney(int gold, int MobIndex)
    {
        float Range = 5.0f;
        int AmountCnt = 30;
        int Amount2Cnt = 5;
        bool bMedal = true;

        if (SceneManager.MapManager)
        {
            uint groupid = SingletonCShap<MapData>.Instance.GetGroupID(SceneManager.GetMapManagerScript().CurrentMapIndex);

            // When MobIndex minus 6 times the map group id equals 4, the drop is smaller and has
            // no medal: 20 coins and 4 mid coins within plus or minus 3 units. The mid coins then
            // share all of the gold, so gold 500 gives (500 - 20) / 4 = 120 each.
            int realidx = MobIndex - (6 * (int)groupid);
            if (realidx == 4)
            {
                Range = 3.0f;
                AmountCnt = 20;
                Amount2Cnt = 4;
                bMedal = false;
            }
        }

        GameObject[] coins = new GameObject[AmountCnt];
        GameObject[] midCoins = new GameObject[Amount2Cnt];
        GameObject medal;
        // Only x and z are randomized, so every coin spawns at height 0.
        Vector3 vPos = Vector3.zero;

        for (int i = 0; i < AmountCnt; ++i)
        {
            vPos.x = Random.Range(-Range, Range);
            vPos.z = Random.Range(-Range, Range);

            coins[i] = (GameObject)GameObject.Instantiate(DropMoneyPref, vPos, transform.rotation);
            coins[i].GetComponent<MoneyScript>().gold = 1;

            if (SceneManager.EffectManager)
            {
                SceneManager.GetEffectManagerScript().OnMoneyShadow(coins[i], 0);
            }
        }

        for (int i = 0; i < Amount2Cnt; ++i)
        {
            vPos.x = Random.Range(-Range, Range);
            vPos.z = Random.Range(-Range, Range);

            midCoins[i] = (GameObject)GameObject.Instantiate(DropMoney2Pref, vPos, transform.rotation);
            if (bMedal)
            {
                midCoins[i].GetComponent<MoneyScript>().gold = ((int)((gold * 0.50f)) - AmountCnt) / Amount2Cnt;
            }
            else
            {
                midCoins[i].GetComponent<MoneyScript>().gold = (gold - AmountCnt) / Amount2Cnt;
            }

            if (SceneManager.EffectManager)
            {
                SceneManager.GetEffectManagerScript().OnMoneyShadow(midCoins[i], 1);
            }
        }

        if (bMedal)
        {
            vPos.x = 0.0f;
            vPos.z = 0.0f;

            medal = (GameObject)GameObject.Instantiate(DropMoney3Pref, vPos, transform.rotation);
            medal.GetComponent<MoneyScript>().gold = (int)((gold * 0.50f));

            if (SceneManager.EffectManager)
            {
                SceneManager.GetEffectManagerScript().OnMoneyShadow(medal, 2);
            }
        }

        // After a victory the result screen loads 7 seconds after the coins drop.
        if (GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.VICTORY)
        {
            Invoke("InvokeLoadResult", 7.0f);
        }
    }

    void InvokeLoadResult()
    {
        if (SceneManager.GUIManager)
        {
            SceneManager.GetGUIManagerScript().LoadResult();
        }
    }

    public void GetTrapObject(Transform Trans)
    {
        GameObject trap = (GameObject)GameObject.Instantiate(BombPref, Trans.position, Trans.rotation);

        if (SceneManager.EffectManager)
        {
            SceneManager.GetEffectManagerScript().OnCloneShadow(trap, 0);
        }
    }

    /// <summary>
    /// Uses one trap from the round count, places a bomb at the player, and blocks further traps
    /// until EndTrapTime runs TRAP_TIME seconds later.
    /// </summary>
    public void OnTrap()
    {
        if (EnableTrap)
        {
            GamePlay.Instance().TrapItemCnt--;
            if (GamePlay.Instance().TrapItemCnt <= 0)
            {
                GamePlay.Instance().TrapItemCnt = 0;
            }

            EnableTrap = false;

            GameObject player = CharacterManager.Player;
            if (player)
            {
                GameObject trap = (GameObject)GameObject.Instantiate(BombPref, player.transform.position, player.transform.rotation);
                if (SceneManager.EffectManager)
                {
                    SceneManager.GetEffectManagerScript().OnCloneShadow(trap, 0);
                }

                Invoke("EndTrapTime", TRAP_TIME);
            }
        }
    }

    void EndTrapTime()
    {
        EnableTrap = true;
    }

    /// <summary>
    /// Stacks like the other counted modes: the flag and the mob effects are removed only when the
    /// last 10-second timer ends.
    /// </summary>
    public void StartMindControl()
    {
        MindControlCnt++;
        GamePlay.Instance().UsingMindControlItem = true;
        SceneManager.GetEffectManagerScript().OnMobMindControlEffect();

        Invoke("EndMindControl", 10.0f);
    }

    void EndMindControl()
    {
        MindControlCnt--;
        if (MindControlCnt <= 0)
        {
            GamePlay.Instance().UsingMindControlItem = false;
            SceneManager.GetEffectManagerScript().RemoveAllMindControlEffect();
        }
    }

    /// <summary>
    /// Repeated calls restart the 10-second timer from the latest call instead of stacking.
    /// </summary>
    public void StartDoubleMob()
    {
        GamePlay.Instance().DoubleMob = true;
        CancelInvoke("EndDoubleMob");
        Invoke("EndDoubleMob", 10.0f);
    }

    void EndDoubleMob()
    {
        GamePlay.Instance().DoubleMob = false;
    }

    /// <summary>
    /// Same restart rule as DoubleMob: the latest pickup sets the 10-second end.
    /// </summary>
    public void StartFullSpeed()
    {
        GamePlay.Instance().FullSpeed = true;
        CancelInvoke("EndFullSpeed");
        Invoke("EndFullSpeed", 10.0f);
    }

    void EndFullSpeed()
    {
        GamePlay.Instance().FullSpeed = false;
    }

    public void StartDinamite(Transform Trans)
    {
        GameObject dinamite = (GameObject)GameObject.Instantiate(prefDinamite, Trans.position, Trans.rotation);
        GameObject DinamiteRange = (GameObject)GameObject.Instantiate(prefDinamiteRadius, Trans.position, prefDinamiteRadius.transform.rotation);
        if (DinamiteRange == null)
        {
            print("Error");
        }

        if (SceneManager.EffectManager)
        {
            SceneManager.GetEffectManagerScript().OnCloneShadow(dinamite, 0);
        }
    }

    /// <summary>
    /// Creates the 20 pooled bombs, parked inactive at (100, 100, 100). Damage and range come from
    /// OptionData strings parsed with Convert.ToSingle in the current culture.
    /// </summary>
    public void InitAirAttack()
    {
        Vector3 vDefault = new Vector3(100.0f, 100.0f, 100.0f);
        for (uint i = 0; i < MaxDropBombCount; ++i)
        {
            GameObject bomb = (GameObject)GameObject.Instantiate(BombPref, vDefault, BombPref.transform.rotation);

            string optionDmg = SingletonCShap<OptionData>.Instance.GetValue(OptionData.OPTION.AIR_ATTACK_DAMAGE);
            bomb.GetComponent<BombScript>().Damage = System.Convert.ToSingle(optionDmg);

            string optionRange = SingletonCShap<OptionData>.Instance.GetValue(OptionData.OPTION.AIR_ATTACK_RANGE);
            bomb.GetComponent<BombScript>().Range = System.Convert.ToSingle(optionRange);

            bomb.SetActive(false);
            DropBombArray[i] = bomb;
        }
    }

    public void StartAirAttack(float delayTime)
    {
        Invoke("InvokeAirAttack", delayTime);
    }
    /// <summary>
    /// The camera widens only when no boss is present, and EndAirAttack applies the same check to
    /// restore it. Each of the 20 FireBomb calls is scheduled at a random 1 to 3 seconds, and the
    /// attack ends at 6 seconds.
    /// </summary>
    void InvokeAirAttack()
    {
        GamePlay.Instance().IsAirAttacking = true;
        if (GamePlay.Instance().BossCount == 0)
        {
            SceneManager.GetCameraManagerScript().OnWideCamera(60.0f);
        }

        GameObject bomber = (GameObject)GameObject.Instantiate(prefDropshipBomber,
                                    prefDropshipBomber.transform.position, 
                                    prefDropshipBomber.transform.rotation);

        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnAirAttackSound();
        }

        // 20 times calls
        for (int i = 0; i < MaxDropBombCount; ++i)
        {
            float randomtimeX = 1.0f + Random.Range(0.0f, 2.0f);
            Invoke("FireBomb", randomtimeX);
        }

        Invoke("EndAirAttack", 6.0f);
    }

    uint DropBombIndex = 0;
    /// <summary>
    /// Takes pool slots in turn, wrapping to 0 after the last. Each bomb is activated at a random
    /// point within plus or minus 8 units at height 10. With 20 calls per attack and a pool of 20,
    /// each bomb is used once per attack.
    /// </summary>
    void FireBomb()
    {
        float Range = 8.0f;
        Vector3 vPos = Vector3.zero;
        vPos.x = Random.Range(-Range, Range);
        vPos.y = 10.0f;
        vPos.z = Random.Range(-Range, Range);

        GameObject bomb = DropBombArray[DropBombIndex];
        bomb.SetActive(true);
        bomb.transform.position = vPos;

		DropBombIndex++;
		if (DropBombIndex >= MaxDropBombCount)
		{
			DropBombIndex = 0;
		}
    }

    void EndAirAttack()
    {
        GamePlay.Instance().IsAirAttacking = false;

        if (GamePlay.Instance().BossCount == 0)
        {
            SceneManager.GetCameraManagerScript().OnNormalCamera();
        }

        // Shows the player again once the attack ends; this needs a player to exist.
        GameObject player = CharacterManager.Player;
        player.GetComponent<Player>().SetShow(true);
    }

    /// <summary>
    /// The index is used directly, so it must be within the Armor array.
    /// </summary>
    public GameObject GetArmorPref(int index)
    {
        return Armor[index];
    }

    /// <summary>
    /// Drinks a potion only in a live round, with the player alive, not riding, below max HP and
    /// not using a skill, with drinks left and not on cooldown. It heals by HPDrinkValue and lowers
    /// both counts, each clamped at zero. Then it blocks drinking for 1 second. Index 5 is passed
    /// for sound and effect, next after the field item indexes 0 to 4.
    /// </summary>
    public void OnHPDrink()
    {
        if (GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NULL)
        {
            return;
        }

        GameObject player = CharacterManager.Player;
        if (player == null)
        {
            return;
        }

        if (player.GetComponent<GameEntity>().IsDying)
        {
            return;            
        }

        if (player.GetComponent<GameEntity>().IsDead)
        {
            return;            
        }

        if (player.GetComponent<GameEntity>().IsRiding)
        {
            return;
        }

        if (player.GetComponent<GameEntity>().MaxHP == player.GetComponent<GameEntity>().HP)
        {
            return;
        }

        if (player.GetComponent<Character>().IsSkilling)
        {
            return;
        }

        if (GamePlay.Instance().CurrentEquipHPDrinkCnt <= 0)
        {
            return;
        }

        if (GamePlay.Instance().EnableHPDrink == false)
        {
            return;
        }

        player.GetComponent<Character>().IncHP(HPDrinkValue);
        GamePlay.Instance().UsedHPDrinkCnt++;

        GamePlay.Instance().CurrentEquipHPDrinkCnt--;
        if (GamePlay.Instance().CurrentEquipHPDrinkCnt <= 0)
        {
            GamePlay.Instance().CurrentEquipHPDrinkCnt = 0;
        }

        GameNetwork.Instance().Item.HPDrink--;
        if (GameNetwork.Instance().Item.HPDrink <= 0)
        {
            GameNetwork.Instance().Item.HPDrink = 0;
        }

        SceneManager.GetSoundManagerScript().OnItem_Eat(5, this.transform);
        SceneManager.GetEffectManagerScript().OnEff_PlayerBuff(player.transform, 5);

        GamePlay.Instance().EnableHPDrink = false;
        Invoke("InvokeEnableHPDrink", 1.0f);
    }

    void InvokeEnableHPDrink()
    {
        GamePlay.Instance().EnableHPDrink = true;
    }
}
