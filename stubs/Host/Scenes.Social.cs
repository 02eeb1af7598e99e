// Stand-in for the lobby scene (see Scenes.Lobby.cs), its social and settings parts: the post tab's pages,
// the story popup's friend ranking with its star buttons, the option and coupon popups' controls, the
// character tab's slots and the Kakao Story button. Blank placeholders, no art, no layout.
using System.Linq;
using UnityEngine;

static partial class Scenes
{
    static void LobbySocial(Lobby_Home home)
    {
        // The post tab: a page per MailTabType, picked by the tab's buttons.
        MailTab mail = home.TabPanelList[(int)Lobby_Home.PANEL_TAB.POST].GetComponent<MailTab>();
        mail.TabPanels = new[] { "Page_Mail", "Page_Letter", "Page_Invite" }.Select(p => Child(mail.gameObject, p)).ToArray();
        mail.MailGrid = Child(mail.TabPanels[0], "MailGrid");
        mail.BtnRecvAll = Button(Child(mail.TabPanels[0], "BtnRecvAll"), mail.gameObject, "OnClickRecvPostAll");
        mail.LetterGrid = Child(mail.TabPanels[1], "LetterGrid");
        mail.LabelInviteCnt = Child(mail.TabPanels[2], "LabelInviteCnt", typeof(UILabel)).GetComponent<UILabel>();
        foreach (string tab in new[] { "Mail", "Letter", "Invite" })
            Button(Child(mail.gameObject, "Tab" + tab), mail.gameObject, "OnClickTab" + tab);

        // The story popup's ranking of the map its level buttons pick; the mode popup's rows are the same.
        GameObject ranking = Child(home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY], "RankingList", typeof(MapID), typeof(RankingList));
        ranking.GetComponent<MapID>().uiType = MapID.UIType.RankingList;
        ranking.GetComponent<MapID>().panelStore = home.TabPanelList[(int)Lobby_Home.PANEL_TAB.STORE].GetComponent<GUI_Panel_Store>();
        ranking.GetComponent<RankingList>().maxShowRanking = 4;
        ranking.GetComponent<RankingList>().rankObject = RankRow();
        foreach (LevelOfDifficulty level in home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY].GetComponentsInChildren<LevelOfDifficulty>())
            level.GetComponent<MapID>().receiverList.Add(ranking.GetComponent<MapID>());

        // Options: the on/off pairs of GUI_Btn_Option, the Kakao message radio and the buttons.
        GameObject option = home.PopupPanelList[(int)Lobby_Home.POPUP.OPTION];
        string[][] pairs = { new[] { "Effect", "EffectOn:1", "EffectOff:2" }, new[] { "BGM", "BGMOn:3", "BGMOff:4" }, new[] { "Pad", "PadLeft:5", "PadRight:6" } };
        foreach (string[] pair in pairs)
        {
            GameObject group = Child(option, pair[0]);
            foreach (string[] b in pair.Skip(1).Select(b => b.Split(':')))
            {
                GameObject box = Child(group, b[0], typeof(BoxCollider), typeof(UICheckbox), typeof(GUI_Btn_Option));
                box.GetComponent<GUI_Btn_Option>().ButtonType = int.Parse(b[1]);
                box.GetComponent<UICheckbox>().radioButtonRoot = group.transform;
            }
        }
        RadioBtnOption kakaoMessage = Child(option, "KakaoMessage", typeof(RadioBtnOption)).GetComponent<RadioBtnOption>();
        kakaoMessage.enableCheckBox = Child(kakaoMessage.gameObject, "MessageOn", typeof(BoxCollider), typeof(UICheckbox)).GetComponent<UICheckbox>();
        kakaoMessage.disableCheckBox = Child(kakaoMessage.gameObject, "MessageOff", typeof(BoxCollider), typeof(UICheckbox)).GetComponent<UICheckbox>();
        kakaoMessage.enableCheckBox.radioButtonRoot = kakaoMessage.disableCheckBox.radioButtonRoot = kakaoMessage.transform;
        kakaoMessage.enableCheckBox.eventReceiver = option;
        kakaoMessage.enableCheckBox.functionName = "SetOptionBlockedKakaoMessage";
        option.GetComponent<GUI_Popup_Option>().kakaoMessage = kakaoMessage;
        foreach (string b in new[] { "Help", "Logout", "Leave" })
            Button(Child(option, b), option, "OnClick" + b);

        // The coupon popup: its label shows what is typed into the box.
        GameObject coupon = home.PopupPanelList[(int)Lobby_Home.POPUP.COUPON];
        UIInput input = Child(coupon, "Input", typeof(BoxCollider), typeof(UIInput)).GetComponent<UIInput>();
        input.label = Child(input.gameObject, "LabelInput", typeof(UILabel)).GetComponent<UILabel>();
        coupon.GetComponent<GUI_Popup_Coupon>().LabelInput = input.label;
        Button(Child(coupon, "BtnOk"), coupon, "OnClickOK");

        Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.HOME], "KakaoStory", typeof(BoxCollider), typeof(KakaoStory));
    }

    // The character tab: a slot per player character that shows it and makes it the current one when owned,
    // with its price while it is not. Made after the blanks are filled: a slot shows only the name.
    static void LobbyCharacterSlots(Lobby_Home home)
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject slot = Child(home.TabPanelList[(int)Lobby_Home.PANEL_TAB.CHARACTER], "Char" + i, typeof(GUI_Btn_PlayerCharSelect), typeof(ItemID));
            GUI_Btn_PlayerCharSelect select = slot.GetComponent<GUI_Btn_PlayerCharSelect>();
            select.CharType = i;
            select.goHave = Child(slot, "goHave");
            select.SelectedGlow = Child(slot, "SelectedGlow");
            select.goBuy = Child(slot, "goBuy", typeof(ShopID));
            ShopID shop = select.goBuy.GetComponent<ShopID>();
            shop.priceType = ShopData.SALEMETHOD.Gold;
            shop.price = Child(select.goBuy, "price", typeof(UILabel)).GetComponent<UILabel>();
            shop.fixedShopID = 11000 + i;
            slot.GetComponent<ItemID>().itemName = Child(slot, "itemName", typeof(UILabel)).GetComponent<UILabel>();
            slot.GetComponent<ItemID>().fixeditemID = 11000 + i;
            Button(slot, slot, "OnClickShowDetail");
        }
    }

    // A ranking row: rank, score, the user's name and picture, and the star button.
    static GameObject RankRow()
    {
        GameObject row = Prefab("Rank", typeof(Rank), typeof(UserID));
        Rank rank = row.GetComponent<Rank>();
        rank.rank = Child(row, "rank", typeof(UILabel)).GetComponent<UILabel>();
        rank.score = Child(row, "score", typeof(UILabel)).GetComponent<UILabel>();
        UserID user = row.GetComponent<UserID>();
        user.NickName = Child(row, "NickName", typeof(UILabel)).GetComponent<UILabel>();
        user.Picture = Child(row, "Picture", typeof(UITexture)).GetComponent<UITexture>();
        user.nonePicture = Child(row, "nonePicture", typeof(UISprite)).GetComponent<UISprite>();
        user.KeronStar = Button(Child(row, "KeronStar", typeof(BtnSendKeronStar)), null, "OnClickButton").GetComponent<BtnSendKeronStar>();
        foreach (string state in new[] { "Enable", "Disable", "Waiting" })
        {
            Set(user.KeronStar, "friend" + state, Child(user.KeronStar.gameObject, "friend" + state, typeof(UISprite)).GetComponent<UISprite>());
            Set(user.KeronStar, "friend" + state + "Label", Child(user.KeronStar.gameObject, "friend" + state + "Label", typeof(UILabel)).GetComponent<UILabel>());
        }
        return row;
    }
}
