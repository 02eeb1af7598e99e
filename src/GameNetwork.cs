using System.Collections.Generic;

/// <summary>
/// The local player record used offline and in dev play: equipment, consumable stock, owned
/// weapons, the store shelf, mercenaries and friends. Built once by InitNetwork and kept across
/// scenes.
/// </summary>
public class GameNetwork
{
    private static GameNetwork instance = null;

    public static GameNetwork Instance()
    {
        if (instance == null)
        {
            instance = new GameNetwork();
        }
        return instance;
    }

    public const int MAX_MOVE_SPEED_LEVEL = 10;
    const int INVEN_WEAPON_COUNT = 31;
    const int STORE_WEAPON_SLOTS = 9;

    public class sPlayer
    {
        public uint PlayerLevel = 1;
        public uint Score;
        public uint Exp;
        public int MoveSpeedLevel = 1;
        public int EquipWeaponIndex = 0;        // weapon array index; -1 = none
        public int EquipSubWeaponIndex = 2;
        public int EquipArmorIndex = -1;
        public int EquipVehicleIndex = -1;
        public int EquipJewelIndex = -1;
        public uint EquipArmorLevel;
    }

    public class sItem
    {
        public int HPDrink;
        public int AngolMois;
    }

    public class sStoreWeapon
    {
        public uint Id;         // shop ID of the weapon on this store slot, 0 = empty
    }

    public class sInvenWeapon
    {
        public bool bHave;
        public uint ItemID;     // weapon array index
        public uint Level = 1;
    }

    public class sMercenary
    {
        public int CharType;
        public string Name = string.Empty;
        public bool bUse;
        public uint Grade;
    }

    public class sFriend
    {
        public int CharType;
        public string Name = string.Empty;
        public uint Score;
        public uint Level;
    }

    public sPlayer Player = new sPlayer();
    public sItem Item = new sItem();
    public sStoreWeapon[] StoreWeaponList = new sStoreWeapon[0];
    public sInvenWeapon[] InvenWeaponList = new sInvenWeapon[0];
    public List<sMercenary> MercenaryList = new List<sMercenary>();
    public List<sFriend> FriendList = new List<sFriend>();

    // Offline gold price of the next move speed level, indexed by the current level - 1.
    public int[] MoveSpeedUpgradeGold = new int[] { 100, 200, 400, 700, 1100, 1600, 2200, 2900, 3700 };

    private bool bInit = false;

    /// <summary>
    /// Runs at every scene start; the first call in a scene with a SceneManager builds the record
    /// (the store shelf follows the scene's weapon table; the dev start screen has none). Offline
    /// every player weapon is owned at level 1.
    /// </summary>
    public void InitNetwork()
    {
        if (bInit || Singleton<SceneManager>.Instance == null)
            return;
        bInit = true;

        Item.HPDrink = 3;
        Item.AngolMois = 5;

        InvenWeaponList = new sInvenWeapon[INVEN_WEAPON_COUNT];
        for (int i = 0; i < INVEN_WEAPON_COUNT; i++)
        {
            InvenWeaponList[i] = new sInvenWeapon();
            InvenWeaponList[i].bHave = true;
            InvenWeaponList[i].ItemID = (uint)i;
        }

        StoreWeaponList = new sStoreWeapon[STORE_WEAPON_SLOTS];
        for (int i = 0; i < STORE_WEAPON_SLOTS; i++)
        {
            StoreWeaponList[i] = new sStoreWeapon();
        }
        WeaponData.Instance().ParseWeapon();
        foreach (var weapon in WeaponData.Instance().Weapon)
        {
            if (weapon.ShopID > 0 && weapon.ShopIndex < STORE_WEAPON_SLOTS)
                StoreWeaponList[weapon.ShopIndex].Id = (uint)weapon.ShopID;
        }
    }

    /// <summary>
    /// Level of an owned weapon by weapon array index; 1 for one not owned.
    /// </summary>
    public uint GetWeaponLevelByIndex(int index)
    {
        foreach (sInvenWeapon weapon in InvenWeaponList)
        {
            if (weapon.bHave && weapon.ItemID == index)
                return weapon.Level;
        }
        return 1;
    }

    /// <summary>
    /// Offline purchase of the hero selected on the character tab. True when it was bought; false
    /// when it is already owned.
    /// </summary>
    public bool OnCharacterBuyBtn()
    {
        int charType = GamePlay.Instance().SelectMainCharType;
        if (GamePlay.Instance().HaveCharacter[charType] == 1)
            return false;
        GamePlay.Instance().HaveCharacter[charType] = 1;
        return true;
    }
}
