// Stand-in for the title scene and the notice popup prefabs (see Scenes.cs).
using UnityEngine;

static partial class Scenes
{
    // The notice popups every alert uses: Prefabs/PopUp/<description of MessageData.WndType>.
    static void Prefabs()
    {
        if (Resources.Load("Prefabs/PopUp/Panel_popup_notice_1way") != null)
            return;
        // Unity's Resources class has no Register method and loads these paths from assets in a
        // Resources folder; here the popups are built in code and registered under those paths
        // instead.
        Resources.Register("Prefabs/PopUp/Panel_popup_notice_1way", NoticePopup("Panel_popup_notice_1way", MessageData.WndType.Alert));
        Resources.Register("Prefabs/PopUp/Panel_popup_notice_2way", NoticePopup("Panel_popup_notice_2way", MessageData.WndType.OkOrCancel));
    }

    static GameObject NoticePopup(string name, MessageData.WndType type)
    {
        GameObject popup = Engine.CreatePrefab(name);
        popup.AddComponent<BoxCollider>();
        popup.AddComponent<NoticeWindow>().wndType = type;
        Child(popup, "Message", typeof(UILabel), typeof(NoticeMessage));
        Child(popup, "OK", typeof(BoxCollider), typeof(NoticeButton));
        if (type == MessageData.WndType.OkOrCancel)
            Child(popup, "Cancel", typeof(BoxCollider), typeof(NoticeButton)).GetComponent<NoticeButton>().buttonType = NoticeButton.ButtonType.Cancel;
        FillBlanks(popup);
        return popup;
    }

    static void LogoTitleScene()
    {
        GameObject root = Root("UI Root (2D)", typeof(UIRoot));
        LogoTitleScene title = root.AddComponent<LogoTitleScene>();
        title.LabelVersion = Child(root, "LabelVersion", typeof(UILabel));
        title.Panel_Loading = Inactive(Child(root, "Panel_Loading", typeof(EnterLoadPage)));

        // The consent panel: OK is wired to the check Agree makes on each box.
        GameObject agree = Inactive(Child(root, "Agree", typeof(Agree)));
        Agree consent = agree.GetComponent<Agree>();
        consent.personalInfo = Checkbox(agree, "personalInfo", agree, "OnClickAgree");
        consent.gameService = Checkbox(agree, "gameService", agree, "OnClickAgree");
        consent.btnOk = Button(Child(agree, "btnOk", typeof(UIImageButton)), agree, "OnClickButtonOK").GetComponent<UIImageButton>();
        title.Agree = agree;

        // The login panel holding Lobby_Login.
        GameObject loginUI = Inactive(Child(root, "goLoginUI"));
        GameObject panel = Child(loginUI, "PanelLogin", typeof(Lobby_Login));
        Lobby_Login login = panel.GetComponent<Lobby_Login>();
        login.btnKakaoLogin = Button(Child(panel, "btnKakaoLogin", typeof(UIButton)), panel, "OnSubmit").GetComponent<UIButton>();
        login.btnGuestLogin = Button(Child(panel, "btnGuestLogin", typeof(UIButton)), panel, "OnClickButtonGuestLogin").GetComponent<UIButton>();
        login.BtnLogin = Button(Child(panel, "BtnLogin", typeof(UIButton)), panel, "OnSubmit").GetComponent<UIButton>();
        login.PanelLoading = title.Panel_Loading;
        title.goLoginUI = loginUI;
        consent.panelLogin = loginUI;
        FillBlanks(root);
    }

    static UICheckbox Checkbox(GameObject parent, string name, GameObject receiver, string function)
    {
        UICheckbox box = Child(parent, name, typeof(BoxCollider), typeof(UICheckbox)).GetComponent<UICheckbox>();
        box.eventReceiver = receiver;
        box.functionName = function;
        return box;
    }
}
