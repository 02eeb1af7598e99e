/// <summary>
/// Weapon table from the scene's csvWeapon, one row per weapon index. Upgrades keep the item ID;
/// the level lives on the inventory item, and the Up* columns add per level above 1.
/// </summary>
public class WeaponData
{
    public enum ATTACK_TYPE
    {
        None,
        NONE = None,
        MELEE,
        RANGE,
        RIFLE,
        MACHINGUN,
        SHOTGUN,
        BAZOOKA,
        ROCKET,
        SNIPER,
        FIREGUN,
        ELECTGUN,
        GRENADE,
        ITEM,
        SWORD,
        FURYMODE
    }

    public struct sWeapon
    {
        public uint ItemID;
        public ATTACK_TYPE Type;
        public float Damage;
        public int UpDamage;
        public int UIDamage;            // 화면에 보여주는 공격력
        public float Delay;
        public float UpDelay;
        public float BulletSpeed;
        public float UpSpeed;
        public float SplashRange;
        public float UpSplash;
        public int BulletNum;
        public float BulletTime;
        public int Penetration;
        public float AttackRange;
        public int ShopID;              // 0 : 상점에서 팔지 않음
        public int ShopIndex;           // 상점 무기 슬롯 (0 - 8)
        public string Desc;
    }

    private static WeaponData instance;

    public sWeapon[] Weapon;

    /// <summary>
    /// Names for the dev start panels, which show them before any table is parsed.
    /// </summary>
    public string[] WeaponNameArray;

    private bool parseComplete;

    public WeaponData()
    {
        WeaponNameArray = new string[] {
            "Rifle", "Machinegun", "Shotgun", "Bazooka", "Rocket", "Sniper", "Firegun", "Electgun",
            "Grenade", "Sword", "Throw", "Rifle II", "Machinegun II", "Shotgun II", "Rocket II", "Fury",
            "Sniper II", "Firegun II", "Electgun II", "Grenade II", "Sword II", "Rifle III", "Machinegun III", "Shotgun III",
            "Bazooka II", "Rocket III", "Sniper III", "Firegun III", "Electgun III", "Grenade III", "Sword III", "Platoon Rifle",
            "Car Gun", "Tank Cannon", "Hover Laser", "Merc Rifle", "Merc Machinegun", "Merc Rocket"
        };
    }

    public static WeaponData Instance()
    {
        if (instance == null)
            instance = new WeaponData();
        return instance;
    }

    public void ParseWeapon()
    {
        if (parseComplete)
            return;

        Weapon = CSVTable.Read<sWeapon>(Singleton<SceneManager>.Instance.csvWeapon.text);
        parseComplete = true;
    }

    /// <summary>
    /// The weapon index of an item ID, or -1 when no weapon has it.
    /// </summary>
    public int GetWeaponIndex(uint itemID)
    {
        for (int i = 0; i < Weapon.Length; i++)
        {
            if (Weapon[i].ItemID == itemID)
                return i;
        }
        return -1;
    }

    public string GetDescription(uint itemID)
    {
        int index = GetWeaponIndex(itemID);
        return index == -1 ? string.Empty : Weapon[index].Desc;
    }

    public int GetUIDamage(uint itemID)
    {
        int index = GetWeaponIndex(itemID);
        return index == -1 ? 0 : Weapon[index].UIDamage;
    }

    public float GetDelay(uint itemID)
    {
        int index = GetWeaponIndex(itemID);
        return index == -1 ? 0f : Weapon[index].Delay;
    }
}
