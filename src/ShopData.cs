using System.Collections.Generic;

/// <summary>
/// Shop table (Tables/MKRP_ShopTable) plus the store's featured item list from the scene's csvShop.
/// Weapon, costume and character rows use the item ID as shop ID, so an item ID can stand for its
/// shop row. An upgrade row sells an upgrade item (ItemData level = the level it gives) for the
/// weapon or costume in BaseItemID; the upgraded item keeps its ID and gains the level.
/// </summary>
public class ShopData : GameData<ShopData>
{
    public class Data : Record<Data>
    {
        public SHOPTYPE Type { get; private set; }
        public SALEMETHOD SaleMethod { get; private set; }     // 기본 결제 수단
        public uint ItemID { get; private set; }
        public uint Count { get; private set; }                // 지급 수량
        public int Gold { get; private set; } = -1;             // -1 : 그 수단으로 팔지 않음
        public int Crystal { get; private set; } = -1;
        public int Cash { get; private set; } = -1;
        public string Name { get; private set; }
        public uint CondExp { get; private set; }              // 구매 조건 경험치
        public string LimitText { get; private set; }
        public string Status { get; private set; }
        public uint BaseItemID { get; private set; }           // 강화 대상 아이템
    }

    public enum SHOPTYPE
    {
        Crystal,
        Gold,
        KeronStar,
        Mercenary,
        EtcStoreItem,
        Weapon,
        Jewelry,
        Costume,
        Vehicle,
        UpgradeWeapon,
        UpgradeArmor,
        Character,
        LuckyBox
    }

    public enum SALEMETHOD
    {
        NONE,
        Cash,
        Crystal,
        Gold,
        NotForSale
    }

    public struct sItem
    {
        public uint shopID;
        public uint shopID5;
        public uint shopID10;
        public string nameKor;
        public string desc;
    }

    public sItem[] Item;

    private Dictionary<SHOPTYPE, List<uint>> typeList = new Dictionary<SHOPTYPE, List<uint>>();
    private Dictionary<uint, List<uint>> upgradeList = new Dictionary<uint, List<uint>>();
    private Dictionary<uint, string> cashPrice = new Dictionary<uint, string>();

    public override void Load()
    {
        Record<Data>.Load("Tables/MKRP_ShopTable", ExtraFunction);
    }

    internal void ExtraFunction(ref Data data)
    {
        if (typeList.ContainsKey(data.Type) == false)
            typeList.Add(data.Type, new List<uint>());
        typeList[data.Type].Add(data.ID);

        if (data.Type == SHOPTYPE.UpgradeWeapon || data.Type == SHOPTYPE.UpgradeArmor)
        {
            if (upgradeList.ContainsKey(data.BaseItemID) == false)
                upgradeList.Add(data.BaseItemID, new List<uint>());
            upgradeList[data.BaseItemID].Add(data.ID);
        }
    }

    public void ParseStoreItem()
    {
        if (Item == null)
            Item = CSVTable.Read<sItem>(Singleton<SceneManager>.Instance.csvShop.text);
    }

    public uint GetItemID(uint shopID)
    {
        Data data = Record<Data>.GetData(shopID);
        return data == null ? 0 : data.ItemID;
    }

    /// <summary>
    /// Falls back to the item name, also when the ID has no shop row but is an item ID.
    /// </summary>
    public string GetShopItemName(uint shopID)
    {
        Data data = Record<Data>.GetData(shopID);
        if (data == null)
            return SingletonCShap<ItemData>.Instance.GetItemName(shopID);
        if (string.IsNullOrEmpty(data.Name))
            return SingletonCShap<ItemData>.Instance.GetItemName(data.ItemID);
        return data.Name;
    }

    /// <summary>
    /// The price in the given currency, or -1 when the row is unknown or not sold that way.
    /// </summary>
    public int GetShopItemPrice(uint shopID, SALEMETHOD saleMethod)
    {
        Data data = Record<Data>.GetData(shopID);
        if (data == null || data.SaleMethod == SALEMETHOD.NotForSale)
            return -1;

        switch (saleMethod)
        {
            case SALEMETHOD.Gold:
                return data.Gold;
            case SALEMETHOD.Crystal:
                return data.Crystal;
            case SALEMETHOD.Cash:
                return data.Cash;
        }
        return -1;
    }

    public string GetStringShopItemPrice(uint shopID, SALEMETHOD saleMethod)
    {
        if (Record<Data>.isExists(shopID) == false)
            return "?";

        int price = GetShopItemPrice(shopID, saleMethod);
        if (price == -1)
            return "비매품";
        return price.ToString();
    }

    /// <summary>
    /// The store's own cash price text once the billing side has sent it, else the table price.
    /// </summary>
    public string GetSpecialStringShopItemPrice(uint shopID)
    {
        if (cashPrice.ContainsKey(shopID))
            return cashPrice[shopID];
        return GetStringShopItemPrice(shopID, SALEMETHOD.Cash);
    }

    public void SetCashPrice(uint shopID, string price)
    {
        cashPrice[shopID] = price;
    }

    public SALEMETHOD GetSaleMethod(uint shopID)
    {
        Data data = Record<Data>.GetData(shopID);
        return data == null ? SALEMETHOD.NONE : data.SaleMethod;
    }

    /// <summary>
    /// An unknown ID gets a value outside the enum, which no purchase branch takes.
    /// </summary>
    public SHOPTYPE GetShopType(uint shopID)
    {
        Data data = Record<Data>.GetData(shopID);
        return data == null ? (SHOPTYPE)(-1) : data.Type;
    }

    /// <summary>
    /// Shop IDs of one type in table order, or null when there is none.
    /// </summary>
    public List<uint> GetShopTypeList(SHOPTYPE shopType)
    {
        return typeList.ContainsKey(shopType) ? typeList[shopType] : null;
    }

    public string GetItemStatus(uint shopID)
    {
        Data data = Record<Data>.GetData(shopID);
        return data == null || data.Status == null ? string.Empty : data.Status;
    }

    public bool IsSatisfiedCondition(uint shopID)
    {
        return GameUsers.Instance().PlayerGameInfo.Exp >= GetConditionValue(shopID);
    }

    public string GetLimitString(uint shopID)
    {
        Data data = Record<Data>.GetData(shopID);
        return data == null || data.LimitText == null ? string.Empty : data.LimitText;
    }

    public uint GetConditionValue(uint shopID)
    {
        Data data = Record<Data>.GetData(shopID);
        return data == null ? 0 : data.CondExp;
    }

    public uint GetNextUpgradeWeapon(uint itemID)
    {
        return GetNextUpgrade(SHOPTYPE.UpgradeWeapon, ItemData.INVEN_TYPE.WEAPON, itemID);
    }

    public uint GetNextUpgradeArmor(uint itemID)
    {
        return GetNextUpgrade(SHOPTYPE.UpgradeArmor, ItemData.INVEN_TYPE.ARMOR, itemID);
    }

    public bool IsExistsNextUpgradeWeapon(uint itemID)
    {
        return GetNextUpgradeWeapon(itemID) != 0;
    }

    public bool IsExistsNextUpgradeArmor(uint itemID)
    {
        return GetNextUpgradeArmor(itemID) != 0;
    }

    /// <summary>
    /// The upgrade row that takes the owned item one level up, or 0. An item not in the inventory
    /// counts as level 1.
    /// </summary>
    uint GetNextUpgrade(SHOPTYPE shopType, ItemData.INVEN_TYPE invenType, uint itemID)
    {
        if (upgradeList.ContainsKey(itemID) == false)
            return 0;

        uint level = SingletonCShap<GameInven>.Instance.GetItemLevel(invenType, itemID);
        if (level < 1)
            level = 1;

        foreach (uint shopID in upgradeList[itemID])
        {
            Data data = Record<Data>.GetData(shopID);
            if (data.Type == shopType && SingletonCShap<ItemData>.Instance.GetItemLevel(data.ItemID) == level + 1)
                return shopID;
        }
        return 0;
    }
}
