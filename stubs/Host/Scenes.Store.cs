// Stand-in for the lobby scene's store, inventory and mercenary parts (see Scenes.cs, Scenes.Lobby.cs):
// the store slots by shop type with their buy buttons, the detail and upgrade buttons, the inventory tabs
// and description buttons, and the mercenary popup's, rows' and compose buttons. Blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static partial class Scenes
{
    // Made after the lobby's FillBlanks: the blanks it gave these popups are wired here as buttons.
    static void LobbyStore(Lobby_Home home)
    {
        GameObject[] popups = home.PopupPanelList;

        // The lobby character in a costume: five characters per costume of the armor table.
        SceneManager sm = GameObject.Find("SceneManager").GetComponent<SceneManager>();
        GameObject[] characters = sm.PrefabCharacterManager.GetComponent<CharacterManager>().Characters;
        sm.PrefabItemManager.GetComponent<ItemManager>().Armor = Enumerable.Range(0, 5 * CSVTable.Read<InvenItemData.sArmor>(sm.csvArmor.text).Length)
            .Select(i => characters[i % 5]).ToArray();

        // Store slots, filled by their ShopType; a mercenary or lucky box slot shows its result popup.
        GetItems mercResult = popups[(int)Lobby_Home.POPUP.STORE_MERCENARY_RESULT].GetComponent<GetItems>();
        ShopSlots(popups[(int)Lobby_Home.POPUP.STORE_MERCENARY], ShopData.SHOPTYPE.Mercenary, 2, mercResult);
        ShopSlots(popups[(int)Lobby_Home.POPUP.STORE_CASH], ShopData.SHOPTYPE.Crystal, 4, null);
        ShopSlots(popups[(int)Lobby_Home.POPUP.STORE_GOLD], ShopData.SHOPTYPE.Gold, 3, null);
        ShopSlots(popups[(int)Lobby_Home.POPUP.STORE_KERONSTAR], ShopData.SHOPTYPE.KeronStar, 3, null);
        GameObject store = home.TabPanelList[(int)Lobby_Home.PANEL_TAB.STORE];
        GetItems boxResult = popups[(int)Lobby_Home.POPUP.RANDOMBOX].GetComponent<GetItems>();
        boxResult.labelGradeWithName = null;
        ShopSlots(store, ShopData.SHOPTYPE.LuckyBox, 2, boxResult);
        ShopSlots(store, ShopData.SHOPTYPE.Jewelry, 3, null);
        ShopSlots(store, ShopData.SHOPTYPE.Vehicle, 3, null);
        ShopSlots(store, ShopData.SHOPTYPE.Character, 5, null);

        // The weapon and armor lists show the row tapped in a detail slot that buys it.
        home.GridList[(int)Lobby_Home.GRID.SHOP_WEAPON].GetComponent<GUI_ListBox_WeaponGrid>().receiverList = new List<ShopID> { ShopSlot(popups[(int)Lobby_Home.POPUP.STORE_WEAPON], "Detail", null) };
        home.GridList[(int)Lobby_Home.GRID.SHOP_ARMOR].GetComponent<GUI_ListBox_ArmorGrid>().receiverList = new List<ShopID> { ShopSlot(popups[(int)Lobby_Home.POPUP.STORE_ARMOR], "Detail", null) };

        // The featured item's description with its 1, 5 and 10 buttons; the upgrade popups buy the next level.
        GameObject desc = popups[(int)Lobby_Home.POPUP.STORE_DESC];
        Labels(desc, "ItemName:5", "ItemDesc:6", "ItemPrice:8");
        foreach (string n in new[] { "1", "5", "10" })
            Button(Child(desc.GetComponent<GUI_Panel_Store_Item>().BtnBuy, "Buy" + n), desc, "OnClickBuyItem" + n);
        for (int i = (int)Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE; i <= (int)Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE; i++)
        {
            Button(Child(popups[i], "Buy"), popups[i], "OnClickBuyItem");
            ShopID upgrade = popups[i].GetComponent<ShopID>();
            upgrade.LabelBuyGold1 = upgrade.LabelBuyGold5 = upgrade.LabelBuyGold10 = null;
        }

        // The inventory tabs, and the description popups' buttons by GUI_Btn_InvenDesc index.
        GameObject inventory = home.TabPanelList[(int)Lobby_Home.PANEL_TAB.INVENTORY];
        string[] tabs = { "TabWeapon", "TabArmor", "TabJewel", "TabVehicle" };
        for (int i = 0; i < tabs.Length; i++)
        {
            GameObject tab = Child(inventory, tabs[i], typeof(BoxCollider), typeof(GUI_Btn_InvenTab), typeof(GUI_Btn_ChangeScene));
            tab.GetComponent<GUI_Btn_InvenTab>().Index = i;
            tab.GetComponent<GUI_Btn_InvenTab>().EventReciver = home.goPanel_InvenTab;
            tab.GetComponent<GUI_Btn_InvenTab>().SelectedSprite = Child(tab, "SelectedSprite");
            tab.GetComponent<GUI_Btn_ChangeScene>().SceneType = 14 + i;
        }
        GUI_Popup_InvenWeaponDesc weapon = popups[(int)Lobby_Home.POPUP.INVENTORY_WEAPON_DESC].GetComponent<GUI_Popup_InvenWeaponDesc>();
        DescButtons(popups[(int)Lobby_Home.POPUP.INVENTORY_WEAPON_DESC], weapon.BtnUse, 1, weapon.BtnUse2, 3, weapon.BtnDescRelease, 6, weapon.BtnUpgrade, 2);
        GUI_Popup_InvenArmorDesc armor = popups[(int)Lobby_Home.POPUP.INVENTORY_ARMOR_DESC].GetComponent<GUI_Popup_InvenArmorDesc>();
        DescButtons(popups[(int)Lobby_Home.POPUP.INVENTORY_ARMOR_DESC], armor.BtnDescUse, 4, armor.BtnDescRelease, 5, armor.BtnUpgrade, 2);

        // The mercenary popup equips into the first slot, a row of the list into the second.
        GameObject mercenary = popups[(int)Lobby_Home.POPUP.MERCENARY_DESC];
        GUI_PopupMercenary merc = mercenary.GetComponent<GUI_PopupMercenary>();
        mercenary.GetComponent<InvenItem>().equipPosition = GameInven.EquipPosition.Mercenary1;
        mercenary.GetComponent<InvenItem>().labelLevel = null;
        merc.MercExpBar.GetComponent<GUI_ProgressBarExp>().PercentLabel.AddComponent<UILabel>();
        Button(merc.goBtnUse, mercenary, "OnClickEquipItem");
        Button(merc.goBtnCancel, mercenary, "OnClickUnEquipItem");
        Button(merc.goBtnDelete, mercenary, "OnClickSellItem");
        Button(merc.DisableLevelUpButton, mercenary, "OnClickLevelUp");
        foreach (string n in new[] { "1", "5", "9" })
            Button(Child(merc.PopupLevelUp, "LevelUp" + n), mercenary, "UpgradeItem" + n);
        GameObject row = home.GridList[(int)Lobby_Home.GRID.MERC].GetComponent<GUI_Grid_LobbyMercenary>().ItemPrefab;
        row.GetComponent<InvenItem>().equipPosition = GameInven.EquipPosition.Mercenary2;
        Child(row, "Level", typeof(UILabel), typeof(GUI_Lable_SubCharItem)).GetComponent<GUI_Lable_SubCharItem>().ItemType = 5;
        Button(Child(row, "Use2"), row, "OnClickEquipItem");
        Button(Child(row, "Release2"), row, "OnClickUnEquipItem");

        // The compose popup: its two picks and OK.
        GUI_Popup_Compose compose = popups[(int)Lobby_Home.POPUP.MERCENARY_COMPOSE].GetComponent<GUI_Popup_Compose>();
        Button(compose.BtnComposeOk, compose.gameObject, "OnClickBtnComposeOk");
        GameObject pick = Prefab("ComposeMerc", typeof(InvenItem));
        pick.GetComponent<InvenItem>().labelGradeWithName = Child(pick, "labelGradeWithName", typeof(UILabel)).GetComponent<UILabel>();
        foreach (GameObject grid in compose.Grid_Merc)
            grid.GetComponent<GUI_Grid_ComposeMerc>().ItemPrefab = pick;
    }

    // A group of slots that its ShopType fills with the shop IDs of its type.
    static void ShopSlots(GameObject parent, ShopData.SHOPTYPE type, int count, GetItems result)
    {
        ShopType group = Child(parent, type.ToString(), typeof(ShopType)).GetComponent<ShopType>();
        group.shopType = type;
        group.itemUIList = Enumerable.Range(0, count).Select(i => ShopSlot(group.gameObject, "Slot" + i, result)).ToArray();
    }

    // A slot showing its item's name and price, tapped to buy it.
    static ShopID ShopSlot(GameObject parent, string name, GetItems result)
    {
        GameObject slot = Child(parent, name, typeof(ShopID));
        ShopID shop = slot.GetComponent<ShopID>();
        shop.shopItemName = Child(slot, "shopItemName", typeof(UILabel)).GetComponent<UILabel>();
        shop.price = Child(slot, "price", typeof(UILabel)).GetComponent<UILabel>();
        shop.resultScript = result;
        Button(name == "Detail" ? Child(slot, "Buy") : slot, slot, "OnClickBuyItem");
        if (name == "Detail" || parent.name == "Character")
        {
            // The level the row asks for.
            shop.condDesc = Child(slot, "condDesc", typeof(UILabel)).GetComponent<UILabel>();
            shop.condLevel = Child(slot, "condLevel", typeof(UILabel)).GetComponent<UILabel>();
        }
        return shop;
    }

    // The buttons "blank, WidgetIndex, ..." of an inventory description popup acting on its InvenItem, and its sell button.
    static void DescButtons(GameObject popup, params object[] buttons)
    {
        for (int i = 0; i < buttons.Length; i += 2)
        {
            GameObject button = (GameObject)buttons[i];
            button.AddComponent<BoxCollider>();
            button.AddComponent<GUI_Btn_InvenDesc>().WidgetIndex = (int)buttons[i + 1];
            button.GetComponent<GUI_Btn_InvenDesc>().invenItem = popup.GetComponent<InvenItem>();
        }
        Button(Child(popup, "BtnSell"), popup, "OnClickSellItem");
    }
}
