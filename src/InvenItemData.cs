/// <summary>
/// Costume (armor), jewel and vehicle tables from the scene's csvArmor, csvJewel and csvVehicle.
/// An item's type is its row index in its own table.
/// </summary>
public class InvenItemData
{
    public struct sArmor
    {
        public uint ItemID;
        public int HP;
        public int UpHP;
        public float MoveSpeed;
        public float UpSpeed;
        public string Desc;
    }

    public struct sJewel
    {
        public uint ItemID;
        public string Desc;
    }

    public struct sVehicle
    {
        public uint ItemID;
        public int WeaponIdx;
        public float MoveSpeed;
        public string Desc;
    }

    private static InvenItemData instance;

    public static sArmor[] Armor;
    public static sJewel[] Jewel;
    public static sVehicle[] Vehicle;

    private bool parseComplete;

    public static InvenItemData Instance()
    {
        if (instance == null)
            instance = new InvenItemData();
        return instance;
    }

    /// <summary>
    /// Parses the three tables only once. Every lookup below indexes the static arrays, so this
    /// must run before any of them, or they fail on a null array.
    /// </summary>
    public void ParseInvenItem()
    {
        if (parseComplete)
            return;

        Armor = CSVTable.Read<sArmor>(Singleton<SceneManager>.Instance.csvArmor.text);
        Jewel = CSVTable.Read<sJewel>(Singleton<SceneManager>.Instance.csvJewel.text);
        Vehicle = CSVTable.Read<sVehicle>(Singleton<SceneManager>.Instance.csvVehicle.text);
        parseComplete = true;
    }

    /// <summary>
    /// The row index of a costume, jewel or vehicle item in its own table, or -1.
    /// </summary>
    public int GetItemType(uint itemID)
    {
        // Searches the armor, jewel and vehicle tables in that order and returns the first row
        // index found. The result does not say which table matched: an ID at jewel row 2 returns
        // 2, the same as armor row 2.
        int index = GetItemIndex(ItemData.INVEN_TYPE.ARMOR, itemID);
        if (index == -1)
            index = GetItemIndex(ItemData.INVEN_TYPE.JEWEL, itemID);
        if (index == -1)
            index = GetItemIndex(ItemData.INVEN_TYPE.VEHICLE, itemID);
        return index;
    }

    public int GetItemType(int itemID)
    {
        // A negative int wraps in the uint cast, so -1 becomes 4294967295, which matches only a
        // row with that ID.
        return GetItemType((uint)itemID);
    }

    public int GetItemIndex(ItemData.INVEN_TYPE invenType, uint itemID)
    {
        // Linear scan by ItemID. Any INVEN_TYPE other than these three falls through to -1, as
        // does an ID missing from the chosen table.
        switch (invenType)
        {
            case ItemData.INVEN_TYPE.ARMOR:
                for (int i = 0; i < Armor.Length; i++)
                    if (Armor[i].ItemID == itemID)
                        return i;
                break;
            case ItemData.INVEN_TYPE.JEWEL:
                for (int i = 0; i < Jewel.Length; i++)
                    if (Jewel[i].ItemID == itemID)
                        return i;
                break;
            case ItemData.INVEN_TYPE.VEHICLE:
                for (int i = 0; i < Vehicle.Length; i++)
                    if (Vehicle[i].ItemID == itemID)
                        return i;
                break;
        }
        return -1;
    }

    public int GetItemHP(ItemData.INVEN_TYPE invenType, uint itemID)
    {
        int index = GetItemIndex(invenType, itemID);
        // Only armor rows carry HP, so a jewel or vehicle item gives 0 even when its row is found.
        if (invenType == ItemData.INVEN_TYPE.ARMOR && index != -1)
            return Armor[index].HP;
        return 0;
    }

    public float GetItemSpeed(ItemData.INVEN_TYPE invenType, uint itemID)
    {
        int index = GetItemIndex(invenType, itemID);
        // An unknown ID gives 0 speed. Jewel rows have no MoveSpeed, so a found jewel also gives
        // 0.
        if (index == -1)
            return 0f;
        if (invenType == ItemData.INVEN_TYPE.ARMOR)
            return Armor[index].MoveSpeed;
        if (invenType == ItemData.INVEN_TYPE.VEHICLE)
            return Vehicle[index].MoveSpeed;
        return 0f;
    }

    public string GetItemDesc(ItemData.INVEN_TYPE invenType, uint itemID)
    {
        // An unknown ID passes -1 through, which the index overload turns into an empty string.
        return GetItemDesc(invenType, GetItemIndex(invenType, itemID));
    }

    /// <summary>
    /// By row index, as the inventory labels keep the selected jewel and vehicle by index.
    /// </summary>
    public string GetItemDesc(ItemData.INVEN_TYPE invenType, int index)
    {
        // Only -1 is checked. Any other out-of-range index throws IndexOutOfRangeException from
        // the array.
        if (index == -1)
            return string.Empty;
        switch (invenType)
        {
            case ItemData.INVEN_TYPE.ARMOR:
                return Armor[index].Desc;
            case ItemData.INVEN_TYPE.JEWEL:
                return Jewel[index].Desc;
            case ItemData.INVEN_TYPE.VEHICLE:
                return Vehicle[index].Desc;
        }
        return string.Empty;
    }
}
