using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby's daily notices and its tab and popup bookkeeping, on the lobby scene run in this process
// (offline: no login).
[Collection("Game state")]
public class LobbyTests
{
    const float Frame = 1f / 30f;

    // A new session on the lobby (the server clock from a login), the notice last seen that many seconds ago.
    static Lobby_Home OpenLobby(uint? noticeSeenAgo = null)
    {
        PlayerPrefs.FilePath = Path.Combine(Directory.CreateTempSubdirectory().FullName, "PlayerPrefs.txt");
        GameUsers.Instance().GuestLogin = true;
        SingletonEx<NetworkManager>.Instance.LoginGDMS(args => null);
        GameUsers.Instance().GuestLogin = false;
        if (noticeSeenAgo != null)
        {
            PlayerPrefs.SetInt("Notice0", 1);
            PlayerPrefs.SetString("Notice0Time", (Now - noticeSeenAgo.Value).ToString());
        }
        SingletonCShap<MessageData>.Instance.Load();
        SingletonCShap<OptionData>.Instance.Load();
        GamePlay.Instance().IsShowNoticePopup = false;
        GamePlay.Instance().LobbyPanelTabIdx = Lobby_Home.PANEL_TAB.READY;
        Engine.SceneLoader = Scenes.Load;
        Engine.LoadScene("LobbyScene");
        Engine.RunFrame(Frame);
        return GameObject.Find("UI Root (2D)").GetComponent<Lobby_Home>();
    }

    static uint Now
    {
        get { return SingletonEx<NetworkManager>.Instance.ServerTime; }
    }

    static void Tap(GameObject go)
    {
        go.SendMessage("OnClick");
        Engine.RunFrame(Frame);
    }

    [Fact]
    public void NoticeShowsOnceADayWhileItsBoxIsTicked()
    {
        // Never seen: shown; closing it with the box ticked records it with the server time.
        Lobby_Home home = OpenLobby();
        GameObject notice = home.GetPopup(Lobby_Home.POPUP.NOTICE_POPUP);
        Assert.Equal(Lobby_Home.POPUP.NOTICE_POPUP, home.CurrentPopup);
        Assert.True(notice.activeSelf);
        Tap(notice.transform.FindChild("Close").gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("Notice0"));
        Assert.Equal(Now, uint.Parse(PlayerPrefs.GetString("Notice0Time")), 1u);
        Assert.False(notice.activeSelf);
        Assert.Equal(Lobby_Home.PANEL_TAB.READY, home.CurrentTabPanel);

        // Seen less than a day ago: not shown.
        home = OpenLobby(100);
        Assert.Equal(Lobby_Home.POPUP.NONE, home.CurrentPopup);
        Assert.True(home.GetTab(Lobby_Home.PANEL_TAB.READY).activeSelf);

        // Seen more than a day ago: shown again and restamped; unticking the box leaves it unrecorded.
        home = OpenLobby(90000);
        notice = home.GetPopup(Lobby_Home.POPUP.NOTICE_POPUP);
        Assert.True(notice.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Notice0"));
        Assert.Equal(Now, uint.Parse(PlayerPrefs.GetString("Notice0Time")), 1u);
        Tap(notice.transform.FindChild("CheckBox").gameObject);
        Tap(notice.transform.FindChild("Close").gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt("Notice0"));
    }

    [Fact]
    public void TabsAndPopupsKeepTheirBookkeeping()
    {
        Lobby_Home home = OpenLobby(0);
        GameObject[] tabs = home.TabPanelList;

        // A tab shows with the home frame only, and remembers the one it replaced.
        home.ChangeTabPanel(Lobby_Home.PANEL_TAB.MISSION);
        Assert.Equal(new[] { 0, 7 }, Enumerable.Range(0, 8).Where(i => tabs[i].activeSelf));
        Assert.Equal(Lobby_Home.PANEL_TAB.READY, home.PreTabPanel);
        Assert.Equal(Lobby_Home.PANEL_TAB.MISSION, GamePlay.Instance().LobbyPanelTabIdx);

        // The star store hides every tab; closing it brings back the tab it was opened from.
        home.ShowPopup(Lobby_Home.POPUP.STORE_KERONSTAR);
        Assert.DoesNotContain(tabs, t => t.activeSelf);
        home.ClosePopup();
        Assert.Equal(Lobby_Home.PANEL_TAB.MISSION, home.CurrentTabPanel);

        home.ShowPopup(Lobby_Home.POPUP.RANDOMBOX);
        Assert.True(home.GetPopup(Lobby_Home.POPUP.RANDOMBOX).activeSelf);

        // A guest is refused the mail tab with an alert, and nothing else changes.
        GameUsers.Instance().GuestLogin = true;
        try
        {
            home.ChangeTabPanel(Lobby_Home.PANEL_TAB.POST);
        }
        finally
        {
            GameUsers.Instance().GuestLogin = false;
        }
        Engine.RunFrame(Frame);
        Assert.Equal(Lobby_Home.PANEL_TAB.MISSION, home.CurrentTabPanel);
        Assert.Equal(Lobby_Home.POPUP.RANDOMBOX, home.CurrentPopup);
        Assert.Contains(Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>(),
            l => l.text == SingletonCShap<MessageData>.Instance.GetMessage(90037u) && l.text.Length > 0);
    }

    [Fact]
    public void AZigzagMapListTurnsDownAtEachRowEndAndPointsBackAlongOddRows()
    {
        Lobby_Home home = OpenLobby(0);
        MapList maps = home.GetPopup(Lobby_Home.POPUP.GAMEMODE_STORY).GetComponent<GUI_Panel_Mode_Story>().mapList;
        maps.ListType = MapList.MapListType.Zigzag;
        maps.Initialize();
        Transform[] arrows = Enumerable.Range(0, 6).Select(i => maps.transform.GetChild(i).FindChild("Arrow")).ToArray();

        // Row 0 runs right to 1, 2, 3 and turns down; row 1 runs left from 4 to 6 and turns down.
        Assert.All(arrows, a => Assert.True(a.gameObject.activeSelf));
        Assert.Equal(new[] { 88f, 88f, 0f, 0f, -88f, -88f }, arrows.Select(a => a.localPosition.x));
        Assert.Equal(new[] { 0f, 0f, -65f, -65f, 0f, 0f }, arrows.Select(a => a.localPosition.y));
    }

    [Fact]
    public void ADeselectedButtonGetsItsPressedSpriteBack()
    {
        SelectedButton[] group = Enumerable.Range(0, 2).Select(i => new GameObject("Level" + i)).Select(go =>
        {
            UIImageButton image = go.AddComponent<UIImageButton>();
            image.hoverSprite = "hover";
            image.pressedSprite = "pressed";
            image.disableSprite = "disable";
            return go.AddComponent<SelectedButton>();
        }).ToArray();
        foreach (SelectedButton button in group)
            button.receiverList = group.ToList();

        // The first selected, then the second: the first is back to its own sprites.
        group[0].SendMessage("OnClickLevel", group[0].gameObject);
        group[0].SendMessage("OnClickLevel", group[1].gameObject);
        UIImageButton first = group[0].GetComponent<UIImageButton>();
        Assert.Equal(new[] { "pressed", "disable" }, new[] { first.pressedSprite, first.disableSprite });
    }

    [Fact]
    public void ReleasingACharacterButtonAnywhereClearsTheTurnedCharacter()
    {
        GameObject button = new GameObject("RenderChar");
        button.AddComponent<GUI_Btn_RenderChar>().Index = 1;
        // Pressed, then released off the button (no click).
        button.SendMessage("OnPress", true);
        Assert.Equal(1, GamePlay.Instance().SelectRenderChar);
        button.SendMessage("OnPress", false);
        Assert.Equal(-1, GamePlay.Instance().SelectRenderChar);
    }
}
