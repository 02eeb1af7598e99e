using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Item table lookups. Every getter returns a fallback for an unknown ID instead of throwing.
/// </summary>
public class ItemData : GameData<ItemData>
{
    public class Data : Record<Data>
    {
        public string Name { get; private set; }             // 아이템 이름
        public uint Level { get; private set; }              // 레벨 제한
        public INVEN_TYPE InvenType { get; private set; }    // 장착될 슬롯 타입
        public ITEM_TYPE Type { get; private set; }          // 아이템 종류
        public uint SubType { get; private set; }            // 하위 타입 (Ex. 재화:(NONE - 열쇠), (STACKABLE - 금화))
        public STACKABLE Stack { get; private set; }         // 아이템 중첩 유무
        public UNIQUE_ITEM Ones { get; private set; }        // 유니크 아이템 유무
        public ushort UpGrade { get; private set; }          // (재화종류) 강화 (재화)
        public ushort FuncType { get; private set; }          // 사용 타입 { 없음, 속성 정수 강화 키트, 유니크 장비 강화 키트, 제작 키트, 네이밍 카드 } , { 속성강화 시 JewelType 의 속성 타입 } , Ex. 속성 정수 강화 키트의 경우 FuncType : "속성 강화" , SubType : "화 속성"
        public uint OptionGroupID { get; private set; }      // (재화종류) 연결된 옵션 그룹 아이디 (재화)
        public uint SellPrice { get; private set; }           // 판매가
        public uint DropID { get; private set; }              // 드랍 시키는 아이템 번호
        public string DefaultSprite { get; private set; }     //기본 이미지
        public string SpecialSprite { get; private set; }
    }

    public enum ITEM_TYPE
    {
        NONE,
        CHARACTER,         // 캐릭터
        MERCENARY,         // 용병
        ARMOR,             // 방어구
        CONSUMABLE,        // 소모품
        UPGRADE,           // 강화재료
        MONEY,             // 돈
        MAX
    }

    public enum INVEN_TYPE
    {
        NONE,
        WEAPON,
        ARMOR,
        VEHICLE,
        JEWEL,
        CONSUMABLE,
        MERCENARY,
        MAX
    }

    public enum IMAGE_TYPE
    {
        DEFAULT,
        SPECIAL
    }

    public enum STACKABLE
    {
        NONE = 0,
        STACKABLE = 1
    }

    public enum UNIQUE_ITEM
    {
        NONE = 0,
        UNIQUE = 1
    }

    /// <summary>
    /// SubType values only have meaning together with the item type, so several constants share the
    /// value 1.
    /// </summary>
    public const uint SUBTYPE_CHAR = 1;
    public const uint SUBTYPE_MERCENARY = 1;
    public const uint SUBTYPE_WEAPON = 1;
    public const uint SUBTYPE_COSTUME = 2;
    public const uint SUBTYPE_VEHICLE = 3;
    public const uint SUBTYPE_JEWEL = 4;

    /// <summary>
    /// Unlike the constants above, this group starts a new numbering at 1.
    /// </summary>
    public const uint SUBTYPE_STORE = 1;
    public const uint SUBTYPE_REWARD = 2;
    public const uint SUBTYPE_UPGRADE_WEAPON = 1;
    public const uint SUBTYPE_UPGRADE_COSTUME = 2;
    public const uint SUBTYPE_UPGRADE_VEHICLE = 3;
   
   public const uint SUBTYPE_CRYSTAL = 1;
    public const uint SUBTYPE_GAMEMONEY = 2;
    public const uint SUBTYPE_KERONSTAR = 3;

    public override void Load()
    {
        Record<Data>.Load("Tables/MKRP_Item_Table");
    }

    public ITEM_TYPE GetItemType(uint itemID)
    {
        if (Record<Data>.isExists(itemID) == true)
            return Record<Data>.GetData(itemID).Type;
        // An unknown ID returns MAX, so callers can tell it apart from NONE.
        return ITEM_TYPE.MAX;
    }
    public INVEN_TYPE GetInvenType(uint itemID)
    {
        if (Record<Data>.isExists(itemID) == true)
            return Record<Data>.GetData(itemID).InvenType;
        // As with item type, MAX marks an unknown ID.
        return INVEN_TYPE.MAX;
    }

    public string GetItemName(uint itemID)
    {
        if (Record<Data>.isExists(itemID) == true)
            return Record<Data>.GetData(itemID).Name;
        return string.Empty;
    }

    public string GetItemSpriteName(IMAGE_TYPE imageType, uint itemID)
    {
        if (Record<Data>.isExists(itemID) == true)
        {
            // Any image type other than DEFAULT gets the special sprite.
            if (imageType == IMAGE_TYPE.DEFAULT)
                return Record<Data>.GetData(itemID).DefaultSprite;
            else
                return Record<Data>.GetData(itemID).SpecialSprite;

        }
        return string.Empty;
    }

    public uint GetItemSellPrice(uint itemID)
    {
        if (Record<Data>.isExists(itemID) == true)
            return Record<Data>.GetData(itemID).SellPrice;
        return 0;
    }

    public uint GetItemLevel(uint itemID)
    {
        if (Record<Data>.isExists(itemID) == true)
            return Record<Data>.GetData(itemID).Level;
        return 0;
    }

    public uint GetSubType(uint itemID)
    {
        if (Record<Data>.isExists(itemID) == true)
            return Record<Data>.GetData(itemID).SubType;
        return 0;
    }
}
