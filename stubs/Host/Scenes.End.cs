// Stand-in for the lobby and game scenes (see Scenes.Lobby.cs, Scenes.Game.cs), the parts that start and
// end a stage: the story popup's level buttons, the friend-mercenary popup's start button and its effect,
// and the in-game pause, dead, change, finish, reward and result panels with their buttons. Blank
// placeholders, no art, no layout.
using System.Linq;
using UnityEngine;

static partial class Scenes
{
    static void LobbyStageStart(Lobby_Home home)
    {
        // The story popup: a group unit passes its group to the level buttons, which lock the maps not yet open.
        MapList maps = home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY].GetComponentInChildren<MapList>();
        maps.objectUnit.GetComponent<MapGroupID>().uiType = MapGroupID.UIType.MapUnit;
        foreach (LevelOfDifficulty level in maps.levelBtns.GetComponentsInChildren<LevelOfDifficulty>())
            level.gameObject.AddComponent<UIImageButton>().target = Child(level.gameObject, "Sprite", typeof(UISprite)).GetComponent<UISprite>();

        // The friend-mercenary popup starts the map once its effect has played (and ended itself).
        GameObject popup = home.PopupPanelList[(int)Lobby_Home.POPUP.FRIEND_MERCENARY];
        FinishEffectEvent start = popup.AddComponent<FinishEffectEvent>();
        start.effect = Inactive(Child(popup, "effect", typeof(ParticleSystem), typeof(Eff_Life))).GetComponent<ParticleSystem>();
        Button(Child(popup, "BtnStart"), popup, "OnClickGameStart");
    }

    // The end of a stage on the in-game UI root: the dead panel's buttons, the character change panel, the
    // in-game store's popups, the finish and fail panels, the reward boxes and the result panels with
    // their exits. Made on the blanks of the UI's FillBlanks; fields left empty here are not shown.
    static void GameEndPanels(InGameUIControl ui)
    {
        GameObject root = ui.gameObject;
        // The pause button and its panel's way back to the stage or to the lobby.
        Button(ui.BtnPause, root, "TogglePausePanel");
        HudButton(ui.Panel_Pause, "Continue", (int)GUI_Btn_InGame.BTN_INDEX.CONTINUE);
        HudButton(ui.Panel_Pause, "Home", (int)GUI_Btn_InGame.BTN_INDEX.HOME);

        // Change takes a second owned character, rental is for those with one.
        DeadButton(ui, "BtnChange", GUI_Btn_InGame.BTN_INDEX.CHANGE, InGameButton.BUTTON_TYPE.CHANGE_CHARACTER);
        DeadButton(ui, "BtnRental", GUI_Btn_InGame.BTN_INDEX.RENTAL, InGameButton.BUTTON_TYPE.RENTAL_CHARACTER);
        Background(HudButton(ui.Panel_Dead, "BtnGiveUp", (int)GUI_Btn_InGame.BTN_INDEX.DEAD_FINISH), ui.Panel_Dead);

        // A button per character type.
        ui.Panel_CharacterChange.AddComponent<GUI_PanelChangeCharacter>().Buttons = Enumerable.Range(0, 5).Select(i =>
            Child(ui.Panel_CharacterChange, "Char" + i, typeof(BoxCollider), typeof(UIButton), typeof(TweenColor), typeof(GUI_BtnChangeCharacter))
                .GetComponent<GUI_BtnChangeCharacter>()).ToArray();

        GUI_Panel_Store store = ui.Panel_Store.AddComponent<GUI_Panel_Store>();
        store.EventReciver = root;
        store.PopupCash = Inactive(Child(store.gameObject, "Popup_STORE_CASH"));
        store.PopupGold = Inactive(Child(store.gameObject, "Popup_STORE_GOLD"));
        store.PopupKeronStar = Inactive(Child(store.gameObject, "Popup_STORE_KERONSTAR"));
        // The gold and crystal popups hold the lobby's slots and close through the UI root.
        ShopSlots(store.PopupCash, ShopData.SHOPTYPE.Crystal, 4, null);
        ShopSlots(store.PopupGold, ShopData.SHOPTYPE.Gold, 3, null);
        Button(Child(store.PopupCash, "Close"), root, "ClosePopup");
        Button(Child(store.PopupGold, "Close"), root, "ClosePopup");

        // The finish and fail panels carry no clip: their finish event reports the end at once.
        ui.Panel_Finish.AddComponent<FinishAnimationsEvent>();
        ui.Panel_Fail.AddComponent<FinishAnimationsEvent>();

        // The story result: the picked rewards, score, gold, level and exp, and the exits.
        Result result = ui.Panel_Result_Story.AddComponent<Result>();
        result.item1_1 = RewardItem(ui.Panel_Result_Story, "item1_1");
        result.item2_1 = RewardItem(ui.Panel_Result_Story, "item2_1");
        result.item2_2 = RewardItem(ui.Panel_Result_Story, "item2_2");
        ResultLabels(ui.Panel_Result_Story, "Score:2", "Gold:3", "TimeScore:4", "TotalScore:5", "Level:7", "RewardGold:8");
        ui.ExpGuage.AddComponent<UISlider>();
        ui.ExpGuage.GetComponent<GUI_ProgressBarExp>().PercentLabel = Child(ui.ExpGuage, "PercentLabel", typeof(UILabel));
        ResultLabels(ui.LevelUpPopup, "Level:7");
        HudButton(ui.LevelUpPopup, "Close", (int)GUI_Btn_InGame.BTN_INDEX.CLOSE_POPUP);
        string[] exits = { "GoLobby", "GoStore", "GoWeapon", "GoMercenary" };
        for (int i = 0; i < exits.Length; i++)
            Background(HudButton(ui.Panel_Result_Story, exits[i], (int)GUI_Btn_InGame.BTN_INDEX.GO_LOBBY + i), ui.Panel_Result_Story);
        ResultLabels(ui.Panel_Result_Infinity, "Round:1", "Score:2", "Gold:3");
        Background(HudButton(ui.Panel_Result_Infinity, "GoLobby", (int)GUI_Btn_InGame.BTN_INDEX.GO_LOBBY), ui.Panel_Result_Infinity);

        // The reward boxes: each slides in, opens on a tap and shows its item; one more pick costs crystals.
        Reward reward = ui.Panel_Reward_select.AddComponent<Reward>();
        GameObject panel = reward.gameObject;
        reward.storyResultPanel = result;
        reward.buttonOneMore = Inactive(Button(Child(panel, "BtnOneMore", typeof(UIButton)), panel, "OnClickOneMoreTime")).GetComponent<UIButton>();
        reward.buttonResult = Inactive(Button(Child(panel, "BtnResult", typeof(UIButton)), panel, "OnClickShowResult")).GetComponent<UIButton>();
        reward.rewardTitle = Inactive(Child(panel, "RewardTitle", typeof(FinishAnimationsEvent))).GetComponent<FinishAnimationsEvent>();
        for (int i = 0; i < 3; i++)
        {
            GameObject go = Button(Child(panel, "Box" + i, typeof(Box)), panel, "OnClickBox");
            Box box = go.GetComponent<Box>();
            Clips(go, new[] { "BoxAni_Push" }).clip = go.animation["BoxAni_Push"].clip;
            go.animation.playAutomatically = false;
            box.openBox = Clips(Child(go, "openBox"), new[] { "BoxAni_OpenBox", "BoxAni_OpenBox_show" });
            box.closeBox = Clips(Child(go, "closeBox", typeof(ActiveAnimation)), new[] { "BoxAni_closedBox_hide", "BoxAni_closedBox_hideAlpha" });
            box.item = Clips(Child(go, "item"), new[] { "BoxAni_Item_In", "BoxAni_Item_out" });
            // The item stays hidden in its box until the box opens.
            box.getItems = RewardItem(go, "getItems");
            box.getItems.transform.localScale = Vector3.zero;
            box.particle = Inactive(Child(go, "particle", typeof(ParticleSystem))).GetComponent<ParticleSystem>();
        }
    }

    static void DeadButton(InGameUIControl ui, string name, GUI_Btn_InGame.BTN_INDEX index, InGameButton.BUTTON_TYPE type)
    {
        GameObject go = HudButton(ui.Panel_Dead, name, (int)index);
        Background(go, ui.Panel_Dead);
        go.AddComponent<InGameButton>().ButtonType = type;
        go.GetComponent<InGameButton>().goIcon = Child(go, "goIcon");
    }

    static void Background(GameObject button, GameObject background)
    {
        button.GetComponent<GUI_Btn_InGame>().Background = background;
    }

    // An item slot of the reward and result panels: name, count and grade.
    static GetItems RewardItem(GameObject parent, string name)
    {
        GetItems item = Child(parent, name, typeof(GetItems)).GetComponent<GetItems>();
        item.itemName = Child(item.gameObject, "itemName", typeof(UILabel)).GetComponent<UILabel>();
        item.labelCount = Child(item.gameObject, "labelCount", typeof(UILabel)).GetComponent<UILabel>();
        item.imageGrade = Child(item.gameObject, "imageGrade", typeof(GroupEnableImage)).GetComponent<GroupEnableImage>();
        return item;
    }

    // The GUI_Label_Result labels "name:LabelType" on a panel.
    static void ResultLabels(GameObject panel, params string[] labels)
    {
        foreach (string[] l in labels.Select(l => l.Split(':')))
            Child(panel, l[0], typeof(UILabel), typeof(GUI_Label_Result)).GetComponent<GUI_Label_Result>().LabelType = int.Parse(l[1]);
    }
}
