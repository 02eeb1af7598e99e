// Stand-in for the lobby scene (see Scenes.cs): the SceneManager with its manager prefabs and tables, and
// the lobby's UI root with its tab panels, popups, grids, row prefabs and buttons. Blank placeholders, no
// art, no layout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static partial class Scenes
{
    // GameObject fields that the code looks a component up on: "Class.field,field:Component,Component";
    // "field[n]" makes an array of n.
    static readonly string[] lobbyLookups =
    {
        "GUI_ProgressBarExp.PercentLabel:UILabel",
        "GUI_Panel_Store.ArmorUpgrade:UIButton",
        "GUI_Panel_Store_Item.LabelLevel:UILabel",
        "GUI_PopupMercenary.LabelBtnText,LabelLevel:UILabel",
        "GUI_PopupMercenary.DisableLevelUpButton:BoxCollider",
        "GUI_PopupMercenary.MercExpBar:UISlider,GUI_ProgressBarExp",
        "GUI_Popup_Attendance.LabelText:UILabel",
        "GUI_Popup_Compose.Label_Price:UILabel",
        "GUI_Popup_Compose.Label_Info[2]",
        "GUI_Popup_Compose.Grid_Merc[2]:GUI_Grid_ComposeMerc",
        "GUI_Popup_Compose.SpriteGrade[2]:GroupEnableImage",
        "GUI_Popup_Compose.UILabelLevel[2],UILabelName[2]:UILabel",
        "GUI_Popup_FriendMercenary.GradeMyMerc,GradeFriendMerc:GroupEnableImage",
        "GUI_Popup_FriendMercenary.LabelMercName[2]:UILabel",
        "GUI_Popup_FriendMercenary.LabelNone[2]",
        "GUI_Popup_InvenArmorDesc.LabelHP,LabelUpHP,LabelSpeed,LabelUpSpeed:UILabel",
        "GUI_Popup_InvenWeaponDesc.LabelDamage,LabelDamagePlus,LabelDelay,LabelDelayPlus:UILabel",
        "GUI_Popup_Notice.CheckBox:BoxCollider,UICheckbox",
        "GUI_Popup_Notice.ImageTexture:UITexture",
        "GUI_Popup_Attendance.RewardSet[7]:GUI_Panel_AttendanceItem",
        "ShopID.LabelBuyGold1,LabelBuyGold5,LabelBuyGold10:UILabel",
        "MailTab.TabPanels[3]",
    };

    static void LobbyScene()
    {
        SceneManagerFor(SceneManager.SCENE.LOBBY_HOME);

        GameObject root = Root("UI Root (2D)", typeof(UIRoot), typeof(AudioSource));
        Lobby_Home home = root.AddComponent<Lobby_Home>();

        // Tab panels by PANEL_TAB, with the components the code looks up on them; only HOME, the shared
        // frame, is up before the lobby picks its tab.
        Type[][] tabs =
        {
            new[] { typeof(GUI_Panel_Tab_Home) }, new Type[0], new[] { typeof(GUI_Panel_Store) }, new Type[0],
            new[] { typeof(GUI_Panel_Inventory) }, new[] { typeof(GUI_Panel_Tab_MercenaryInven) }, new[] { typeof(MailTab) },
            new[] { typeof(GUI_Panel_Tab_Mission) },
        };
        home.TabPanelList = tabs.Select((t, i) => Child(root, "Tab_" + (Lobby_Home.PANEL_TAB)i, t)).ToArray();
        foreach (GameObject tab in home.TabPanelList.Skip(1))
            tab.SetActive(false);

        // Popups by POPUP.
        Type[][] popups =
        {
            new[] { typeof(GUI_Popup_Option) }, new[] { typeof(GUI_Popup_InvenWeaponDesc), typeof(InvenItem) },
            new[] { typeof(GUI_Popup_InvenArmorDesc), typeof(InvenItem) }, new Type[0], new Type[0],
            new[] { typeof(GUI_Panel_Store_Item), typeof(ShopID) }, new[] { typeof(ShopID), typeof(ShopType) },
            new[] { typeof(ShopID), typeof(ShopType) }, new[] { typeof(GUI_Popup_Mission_Reward) },
            new[] { typeof(GUI_Popup_FriendMercenary) }, new[] { typeof(GUI_PopupMercenary), typeof(InvenItem) },
            new[] { typeof(GUI_Popup_Compose) }, new[] { typeof(GetItems), typeof(GUI_Popup_Mercenary_Result) }, new Type[0],
            new[] { typeof(GetItems) }, new[] { typeof(GUI_Popup_Attendance) }, new Type[0], new Type[0], new Type[0],
            new[] { typeof(GUI_Panel_Mode_Select) }, new[] { typeof(GUI_Panel_Mode_Story) }, new[] { typeof(GUI_Popup_Notice) },
            new[] { typeof(GetItems) }, new[] { typeof(GUI_Popup_Coupon) },
        };
        home.PopupPanelList = popups.Select((t, i) => Inactive(Child(root, "Popup_" + (Lobby_Home.POPUP)i, t))).ToArray();
        home.PopupPanelList[(int)Lobby_Home.POPUP.STORE_DESC_WEAPON_UPGRADE].GetComponent<ShopType>().shopType = ShopData.SHOPTYPE.UpgradeWeapon;
        home.PopupPanelList[(int)Lobby_Home.POPUP.STORE_DESC_ARMOR_UPGRADE].GetComponent<ShopType>().shopType = ShopData.SHOPTYPE.UpgradeArmor;

        // Grids by GRID, on the tabs and popups that show them, with their row prefabs.
        home.GridList = new[]
        {
            Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.READY], "Grid_BANNER", typeof(GUI_Grid_Banner)),
            Child(home.PopupPanelList[(int)Lobby_Home.POPUP.STORE_WEAPON], "Grid_SHOP_WEAPON", typeof(GUI_ListBox_WeaponGrid)),
            Child(home.PopupPanelList[(int)Lobby_Home.POPUP.STORE_ARMOR], "Grid_SHOP_ARMOR", typeof(GUI_ListBox_ArmorGrid)),
            Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.MERCENARY], "Grid_MERC", typeof(GUI_Grid_LobbyMercenary)),
            Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.INVENTORY], "Grid_INVEN_WEAPON"),
            Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.INVENTORY], "Grid_INVEN_ARMOR"),
            Child(Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.MISSION], "Panel_Grid"), "Grid_MISSION", typeof(GUI_Mission_Item_Grid)),
        };
        GameObject banner = Prefab("Banner", typeof(BoxCollider), typeof(GUI_Banner));
        banner.GetComponent<GUI_Banner>().Banner = Child(banner, "Picture", typeof(UITexture));
        Button(banner, banner, "OnClickBanner");
        home.GridList[(int)Lobby_Home.GRID.BANNER].GetComponent<GUI_Grid_Banner>().BannerPrefab = banner;
        home.GridList[(int)Lobby_Home.GRID.SHOP_WEAPON].GetComponent<GUI_ListBox_WeaponGrid>().ItemPrefab = StoreRow();
        home.GridList[(int)Lobby_Home.GRID.SHOP_ARMOR].GetComponent<GUI_ListBox_ArmorGrid>().ItemPrefab = StoreRow();
        GameObject merc = InvenRow("Mercenary", "labelGradeWithName");
        merc.AddComponent<GUI_Btn_MercenarySelect>();
        home.GridList[(int)Lobby_Home.GRID.MERC].GetComponent<GUI_Grid_LobbyMercenary>().ItemPrefab = merc;
        GameObject mission = MissionLabels(Prefab("Mission", typeof(GUI_Mission_Item)), "Title:0", "Desc:1", "Reward:3");
        GUI_Btn_Mission reward = Child(mission, "BtnReward", typeof(BoxCollider), typeof(GUI_Btn_Mission)).GetComponent<GUI_Btn_Mission>();
        reward.Index = 10;
        reward.goEventReceiver = mission;
        mission.GetComponent<GUI_Mission_Item>().BtnReward = reward.gameObject;
        home.GridList[(int)Lobby_Home.GRID.MISSION].GetComponent<GUI_Mission_Item_Grid>().ItemPrefab = mission;
        GUI_Popup_FriendMercenary friendPopup = home.PopupPanelList[(int)Lobby_Home.POPUP.FRIEND_MERCENARY].GetComponent<GUI_Popup_FriendMercenary>();
        friendPopup.FriendMercGrid = Child(friendPopup.gameObject, "FriendMercGrid", typeof(GUI_Grid_FriendMerc));
        friendPopup.FriendMercGrid.GetComponent<GUI_Grid_FriendMerc>().ItemPrefab = Prefab("Friend", typeof(UILabel), typeof(BoxCollider), typeof(UIButtonMessage));
        MissionLabels(home.PopupPanelList[(int)Lobby_Home.POPUP.MISSION_REWARD], "Title:0", "Reward:3");

        home.NewTagList = Enumerable.Range(0, 6).Select(i => Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.HOME], "New_" + (Lobby_Home.NEW_TAG)i)).ToArray();
        home.goPanel_InvenTab = Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.INVENTORY], "goPanel_InvenTab", typeof(GUI_Panel_Item_Tab));
        home.goPanel_InvenTab.GetComponent<GUI_Panel_Item_Tab>().ItemPrefab = InvenRow("Item", "labelName", "labelLevel");
        home.TabPanelList[(int)Lobby_Home.PANEL_TAB.INVENTORY].GetComponent<GUI_Panel_Inventory>().goItemTab = home.goPanel_InvenTab;
        home.MyLevelProgressbar = Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.HOME], "MyLevelProgressbar", typeof(UISlider), typeof(GUI_ProgressBarExp));

        // What other objects reach on the tabs and popups.
        GUI_Panel_Store store = home.TabPanelList[(int)Lobby_Home.PANEL_TAB.STORE].GetComponent<GUI_Panel_Store>();
        store.EventReciver = root;
        store.PopupCash = home.PopupPanelList[(int)Lobby_Home.POPUP.STORE_CASH];
        store.PopupGold = home.PopupPanelList[(int)Lobby_Home.POPUP.STORE_GOLD];
        store.PopupKeronStar = home.PopupPanelList[(int)Lobby_Home.POPUP.STORE_KERONSTAR];
        home.TabPanelList[(int)Lobby_Home.PANEL_TAB.MERCENARY].GetComponent<GUI_Panel_Tab_MercenaryInven>().Popup_Compose = home.PopupPanelList[(int)Lobby_Home.POPUP.MERCENARY_COMPOSE];
        MailTab mail = home.TabPanelList[(int)Lobby_Home.PANEL_TAB.POST].GetComponent<MailTab>();
        mail.MailItemPrefab = Prefab("Mail", typeof(BoxCollider), typeof(UIButtonMessage), typeof(GetItems));
        GetItems mailItem = mail.MailItemPrefab.GetComponent<GetItems>();
        mailItem.itemName = Child(mail.MailItemPrefab, "itemName", typeof(UILabel)).GetComponent<UILabel>();
        mailItem.labelCount = Child(mail.MailItemPrefab, "labelCount", typeof(UILabel)).GetComponent<UILabel>();
        mailItem.imageGrade = Child(mail.MailItemPrefab, "imageGrade", typeof(GroupEnableImage)).GetComponent<GroupEnableImage>();
        mail.LetterItemPrefab = Prefab("Letter", typeof(UILabel));
        GUI_Panel_Tab_Mission missions = home.TabPanelList[(int)Lobby_Home.PANEL_TAB.MISSION].GetComponent<GUI_Panel_Tab_Mission>();
        missions.Panel_Grid = home.GridList[(int)Lobby_Home.GRID.MISSION].transform.parent.gameObject;
        missions.Panel_Reward = Inactive(Child(missions.gameObject, "Panel_Reward"));
        missions.Panel_Reward_All = Inactive(Child(missions.gameObject, "Panel_Reward_All"));
        // The mission list's tabs and view filters by GUI_Btn_Mission index.
        string[] missionButtons = { "ALL:0", "EVENT:1", "WEEK:2", "DAY:3", "REPEAT:4", "ACHIEV:5", "COMPLETE:6", "PROGRESS:7" };
        foreach (string[] b in missionButtons.Select(b => b.Split(':')))
        {
            GUI_Btn_Mission button = Child(missions.gameObject, b[0], typeof(BoxCollider), typeof(GUI_Btn_Mission)).GetComponent<GUI_Btn_Mission>();
            button.Index = int.Parse(b[1]);
            button.goEventReceiver = home.GridList[(int)Lobby_Home.GRID.MISSION];
        }

        // The game mode popup: the infinity ranking and its start button. The story popup: the map groups,
        // the level buttons the selected group fills, which pass their map to the start button.
        GUI_Panel_Mode_Select select = home.PopupPanelList[(int)Lobby_Home.POPUP.SELECT_GAMEMODE].GetComponent<GUI_Panel_Mode_Select>();
        RankingList ranking = Child(select.gameObject, "RankingList", typeof(RankingList)).GetComponent<RankingList>();
        ranking.maxShowRanking = 3;
        ranking.rankObject = RankRow();
        select.goRankingList = ranking.gameObject;
        select.btnGameStart = StartButton(select.gameObject, store);
        MapList maps = Child(home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY], "MapList", typeof(MapList)).GetComponent<MapList>();
        home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY].GetComponent<GUI_Panel_Mode_Story>().mapList = maps;
        maps.minRow = 1;
        maps.minColumn = 3;
        maps.objectUnit = Prefab("MapUnit", typeof(BoxCollider), typeof(MapGroupID), typeof(UIButtonMessage));
        maps.objectUnit.GetComponent<MapGroupID>().receiverList = new List<MapGroupID>();
        maps.objectUnit.GetComponent<UIButtonMessage>().functionName = "OnClickGroupID";
        Child(maps.objectUnit, "Arrow", typeof(UIEnableImage));
        maps.levelBtns = Child(home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY], "levelBtns", typeof(MapGroupID)).GetComponent<MapGroupID>();
        maps.levelBtns.uiType = MapGroupID.UIType.LevelButtons;
        maps.mapPicture = Child(home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY], "mapPicture", typeof(MapGroupID)).GetComponent<MapGroupID>();
        maps.mapPicture.uiType = MapGroupID.UIType.MapSprite;
        MapID storyStart = StartButton(home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY], store);
        for (int i = 1; i < (int)MapData.DIFFICULT.Count; i++)
        {
            GameObject level = Child(maps.levelBtns.gameObject, ((MapData.DIFFICULT)i).ToString(), typeof(BoxCollider), typeof(LevelOfDifficulty), typeof(MapID));
            level.GetComponent<LevelOfDifficulty>().levelValue = (MapData.DIFFICULT)i;
            level.GetComponent<MapID>().receiverList.Add(storyStart);
            level.GetComponent<MapID>().panelStore = store;
            Button(level, level, "OnClickLevel");
        }
        LobbyStageStart(home);

        // The player's name, level and wallet and the main character's name on the shared frame.
        GameObject frame = home.TabPanelList[(int)Lobby_Home.PANEL_TAB.HOME];
        GameObject name = Child(frame, "PlayerName", typeof(UILabel), typeof(GUI_Label_Name));
        name.GetComponent<GUI_Label_Name>().label = name.GetComponent<UILabel>();
        Labels(frame, "PlayerLevel:1", "Crystal:3", "Gold:4", "MainCharacter:9");
        // The character tab: the character picked there.
        Labels(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.CHARACTER], "CharName:70", "CharDesc:71", "CharHP:72", "CharSpeed:73", "CharAttack:74");

        // The buttons that change tabs and open popups, named after what they open (those that Lobby_Home
        // shows and hides each frame after its fields), and the sub-character frame.
        string[][] buttons =
        {
            new[] { "READY:2", "STORE:5", "CHARACTER:6", "INVENTORY:7", "MERCENARY:8", "POST:9", "MISSION:10", "OPTION:11",
                "BtnMainChar:19", "BtnChangeWeapon1:12", "BtnChangeWeapon2:13" },
            new[] { "SELECT_GAMEMODE:3", "GAMEMODE_STORY:18", "InviteFriend:23" },
            new[] { "STORE_WEAPON:24", "STORE_MERCENARY:25", "STORE_ARMOR:26", "ShopItem1:20", "ShopItem2:21", "ShopItem3:22" },
            new string[0], new string[0], new[] { "MERCENARY_COMPOSE:27" },
        };
        for (int i = 0; i < buttons.Length; i++)
            foreach (string[] b in buttons[i].Select(b => b.Split(':')))
                Child(home.TabPanelList[i], b[0], typeof(BoxCollider), typeof(GUI_Btn_ChangeScene)).GetComponent<GUI_Btn_ChangeScene>().SceneType = int.Parse(b[1]);
        home.BtnMainChar = frame.transform.FindChild("BtnMainChar").gameObject;
        home.BtnChangeWeapon1 = frame.transform.FindChild("BtnChangeWeapon1").gameObject;
        home.BtnChangeWeapon2 = frame.transform.FindChild("BtnChangeWeapon2").gameObject;
        home.SubCharacterFrame = Child(frame, "SubCharacterFrame");
        home.goAddFriendRight = Child(home.SubCharacterFrame, "goAddFriendRight", typeof(BoxCollider), typeof(GUI_Btn_AddSubCharacter));
        home.goDelFriendRight = Child(home.SubCharacterFrame, "goDelFriendRight", typeof(BoxCollider), typeof(GUI_Btn_DelSubCharacter));
        GameObject[] sub = Labels(home.SubCharacterFrame, "goLabel_SubChar1_Level:22", "goLabel_SubChar1_Name:23");
        home.goLabel_SubChar1_Level = sub[0];
        home.goLabel_SubChar1_Name = sub[1];
        home.goLabel_SubChar1_None = Child(home.SubCharacterFrame, "goLabel_SubChar1_None");
        Button(Child(home.PopupPanelList[(int)Lobby_Home.POPUP.OPTION], "COUPON"), home.PopupPanelList[(int)Lobby_Home.POPUP.OPTION], "OnClickCoupon");

        // Each popup closes through the handler the code gives it, else through Lobby_Home.ClosePopup.
        for (int i = 1; i < popups.Length; i++)
        {
            string handler = i == (int)Lobby_Home.POPUP.LOGIN_EVENT || i == (int)Lobby_Home.POPUP.NOTICE_POPUP ? "OnClickCloseBtn"
                : i == (int)Lobby_Home.POPUP.COUPON ? "OnClickCancel" : i == (int)Lobby_Home.POPUP.MERCENARY_COMPOSE_RESULT ? "OnClickBtnClose" : null;
            Button(Child(home.PopupPanelList[i], "Close"), handler == null ? root : home.PopupPanelList[i], handler ?? "ClosePopup");
        }
        Child(home.PopupPanelList[(int)Lobby_Home.POPUP.OPTION], "Close", typeof(BoxCollider), typeof(GUI_Btn_Option));

        LobbySocial(home);
        Lookups(root, lobbyLookups);
        GUI_Popup_Attendance attendance = home.PopupPanelList[(int)Lobby_Home.POPUP.LOGIN_EVENT].GetComponent<GUI_Popup_Attendance>();
        for (int i = 0; i < attendance.RewardSet.Length; i++)
            attendance.RewardSet[i].GetComponent<GUI_Panel_AttendanceItem>().Day = i;
        home.PopupPanelList[(int)Lobby_Home.POPUP.MERCENARY_COMPOSE].GetComponent<GUI_Popup_Compose>().Grid_Merc[1].GetComponent<GUI_Grid_ComposeMerc>().SlotIndex = 1;
        GUI_Popup_Notice notice = home.PopupPanelList[(int)Lobby_Home.POPUP.NOTICE_POPUP].GetComponent<GUI_Popup_Notice>();
        notice.CheckBox.GetComponent<UICheckbox>().isChecked = true;
        notice.CheckBox.GetComponent<UICheckbox>().eventReceiver = notice.gameObject;
        FillBlanks(root);
        LobbyCharacterSlots(home);
        // InvenItem writes a grade with name for mercenaries only; the item description popups have none.
        home.PopupPanelList[(int)Lobby_Home.POPUP.INVENTORY_WEAPON_DESC].GetComponent<InvenItem>().labelGradeWithName = null;
        home.PopupPanelList[(int)Lobby_Home.POPUP.INVENTORY_ARMOR_DESC].GetComponent<InvenItem>().labelGradeWithName = null;
        LobbyStore(home);
    }

    // A start button of the mode popups: the map it was given starts a game.
    static MapID StartButton(GameObject popup, GUI_Panel_Store store)
    {
        GameObject go = Button(Child(popup, "btnGameStart", typeof(MapID)), null, "OnClickGameStart");
        go.GetComponent<MapID>().uiType = MapID.UIType.GameStartButton;
        go.GetComponent<MapID>().panelStore = store;
        return go.GetComponent<MapID>();
    }

    // The GUI_Label labels "name:LabelType" on a panel.
    static GameObject[] Labels(GameObject go, params string[] labels)
    {
        return labels.Select(l => l.Split(':')).Select(l =>
        {
            GameObject label = Child(go, l[0], typeof(UILabel), typeof(GUI_Label));
            label.GetComponent<GUI_Label>().LabelType = int.Parse(l[1]);
            return label;
        }).ToArray();
    }

    // The GUI_Label_Mission labels "name:ItemType" that a mission row or the reward popup fills.
    static GameObject MissionLabels(GameObject go, params string[] labels)
    {
        foreach (string[] l in labels.Select(l => l.Split(':')))
            Child(go, l[0], typeof(UILabel), typeof(GUI_Label_Mission)).GetComponent<GUI_Label_Mission>().ItemType = int.Parse(l[1]);
        return go;
    }

    // A row of the inventory lists: InvenItem with the labels it fills, tapped to select.
    static GameObject InvenRow(string name, params string[] labelFields)
    {
        GameObject row = Prefab(name, typeof(InvenItem));
        foreach (string f in labelFields)
            Set(row.GetComponent<InvenItem>(), f, Child(row, f, typeof(UILabel)).GetComponent<UILabel>());
        return Button(row, row, "OnClickSelectItem");
    }

    static GameObject StoreRow()
    {
        GameObject row = Prefab("ShopItem", typeof(BoxCollider), typeof(ShopID));
        ShopID shop = row.GetComponent<ShopID>();
        shop.shopItemName = Child(row, "shopItemName", typeof(UILabel)).GetComponent<UILabel>();
        shop.price = Child(row, "price", typeof(UILabel)).GetComponent<UILabel>();
        return Button(row, row, "OnClickShowDetail");
    }

    // Makes the looked-up GameObject fields of the scripts under go (see lobbyLookups) that are still empty.
    static void Lookups(GameObject go, string[] table)
    {
        for (int i = 0; i < go.transform.childCount; i++)
            Lookups(go.transform.GetChild(i).gameObject, table);
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            foreach (string entry in table.Where(e => e.StartsWith(script.GetType().Name + ".")))
            {
                string[] p = entry.Substring(script.GetType().Name.Length + 1).Split(':');
                Type[] components = p.Length > 1 ? p[1].Split(',').Select(c => typeof(SceneManager).Assembly.GetType(c) ?? typeof(UILabel).Assembly.GetType(c) ?? typeof(Collider).Assembly.GetType("UnityEngine." + c)).ToArray() : new Type[0];
                foreach (string field in p[0].Split(','))
                {
                    int bracket = field.IndexOf('[');
                    string fieldName = bracket < 0 ? field : field.Substring(0, bracket);
                    FieldInfo f = script.GetType().GetField(fieldName);
                    if (f.GetValue(script) != null && (bracket < 0 || ((Array)f.GetValue(script)).Length > 0))
                        continue;
                    if (bracket < 0)
                        f.SetValue(script, Child(script.gameObject, fieldName, components));
                    else
                        f.SetValue(script, Enumerable.Range(0, int.Parse(field.Substring(bracket + 1).TrimEnd(']')))
                            .Select(i => Child(script.gameObject, fieldName + i, components)).ToArray());
                }
            }
    }
}
