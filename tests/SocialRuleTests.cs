using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules under the lobby's missions, stars, pictures and character select, through the game's own classes on the lobby
// scene run in this process, signed in to the server stand-in as a new account.
public class SocialRuleTests
{
    const float Frame = 1f / 30f;

    // A new account's first lobby, with no notices: its login event runs on the first frame.
    internal static Lobby_Home SignedInLobby()
    {
        NetworkManager network = SingletonEx<NetworkManager>.Instance;
        GameUsers.Instance().GuestLogin = true;
        network.LoginGDMS(args => null);
        GameUsers.Instance().GuestLogin = false;
        network.UserInfo(args => null);
        network.CharList(args => null);
        network.QuestList(args => null, null, (ushort)1);
        network.enabledNetwork = true;
        GamePlay.Instance().LoginCount = 0;
        GamePlay.Instance().IsShowNoticePopup = true;
        GamePlay.Instance().EnableLoginEventPopup = true;
        GamePlay.Instance().LobbyPanelTabIdx = Lobby_Home.PANEL_TAB.READY;
        Engine.SceneLoader = Scenes.Load;
        Engine.LoadScene("LobbyScene");
        Engine.RunFrame(Frame);
        Engine.RunFrame(Frame);
        return GameObject.Find("UI Root (2D)").GetComponent<Lobby_Home>();
    }

    static QuestData.sQuest Quest(uint id)
    {
        return SingletonCShap<QuestData>.Instance.TotalQuestList.First(q => q.ID == id);
    }

    // The server's record of a login-event quest: the time of its last counted login and its count.
    static void Login(uint id, uint time, uint count)
    {
        Server.GameServer.Instance.UpdateQuest(GameUsers.Instance().PlayerGameID, new List<Server.Account.Quest>
            { new Server.Account.Quest { ID = id, CondValue = time, CondValueCnt = count } });
    }

    // The same account's next session, that many seconds later.
    static void NextSession(float later)
    {
        Engine.RunFrame(later);
        SingletonEx<NetworkManager>.Instance.QuestList(args => null, null, (ushort)1);
        GamePlay.Instance().LoginCount = 0;
        GamePlay.Instance().EnableLoginEventPopup = true;
        Engine.LoadScene("LobbyScene");
        Engine.RunFrame(Frame);
        Engine.RunFrame(Frame);
    }

    [Fact]
    public void AttendanceCountsOnceADayAndPaysEachDayOnce()
    {
        Lobby_Home home = SignedInLobby();
        GameUsers.GameInfo wallet = GameUsers.Instance().PlayerGameInfo;
        try
        {
            // The first login counts every day once: the first day is reached, paid and shown.
            Assert.Equal(MissionManager.QUEST_STATUS.REWARD, Quest(100041).status);
            Assert.Equal(MissionManager.QUEST_STATUS.PROGRESS, Quest(100042).status);
            Assert.Equal(1, GamePlay.Instance().LoginCount);
            Assert.Equal(1100u, wallet.GameMoney);
            Assert.Equal(Lobby_Home.POPUP.LOGIN_EVENT, home.CurrentPopup);

            // Later the same day nothing counts; a day on, the second day is paid and the first not again.
            NextSession(3600f);
            Assert.Equal(1u, Quest(100042).CondValueCnt);
            // The last day's login stored two hours after the others is not a day old yet; the others count.
            Login(100047, SingletonEx<NetworkManager>.Instance.ServerTime + 3600, 1);
            NextSession(86400f);
            Assert.Equal(MissionManager.QUEST_STATUS.REWARD, Quest(100042).status);
            Assert.Equal(MissionManager.QUEST_STATUS.COMPLETE, Quest(100041).status);
            Assert.Equal(2, GamePlay.Instance().LoginCount);
            Assert.Equal(1300u, wallet.GameMoney);
        }
        finally
        {
            SingletonEx<NetworkManager>.Instance.enabledNetwork = false;
        }
    }

    [Fact]
    public void AttendanceWithEveryDayPaidCountsNoMore()
    {
        SignedInLobby();
        try
        {
            for (uint day = 1; day <= 7; day++)
                Login(100040 + day, SingletonEx<NetworkManager>.Instance.ServerTime, day);
            NextSession(3600f);
            Assert.Equal(MissionManager.QUEST_STATUS.COMPLETE, Quest(100047).status);
            Assert.Equal(7u, Quest(100047).CondValueCnt);
        }
        finally
        {
            SingletonEx<NetworkManager>.Instance.enabledNetwork = false;
        }
    }

    [Fact]
    public void AStarToABuddyWithNoKakaoProfileIsSentAndAnswered()
    {
        Lobby_Home home = SignedInLobby();
        GameUsers users = GameUsers.Instance();
        SingletonCShap<MessageData>.Instance.Load();
        try
        {
            users.Friends.Clear();
            SingletonEx<NetworkManager>.Instance.AddBuddies(args => null, null, (ushort)1, (ushort)1, (ushort)1, (ushort)1, new List<ulong> { 930001 });
            GameObject rankObject = home.GetPopup(Lobby_Home.POPUP.GAMEMODE_STORY).transform.FindChild("RankingList").GetComponent<RankingList>().rankObject;
            UserID row = NGUITools.AddChild(home.gameObject, rankObject).GetComponent<UserID>();
            row.SetUserID(users.Friends[0]);

            row.KeronStar.SendMessage("OnClickButton");
            Assert.Equal("님에게 스타를 보내시겠습니까?", Answer());
            Assert.Equal("님에게 스타를 보냈습니다.", Answer());
            Assert.True(row.KeronStar.collider.enabled);
        }
        finally
        {
            SingletonEx<NetworkManager>.Instance.enabledNetwork = false;
        }
    }

    [Fact]
    public void APictureThatFailsIsAnsweredWithNoneAndAskedForAgain()
    {
        PictureManager pictures = SingletonEx2<PictureManager>.Instance;
        List<Texture2D> got = new List<Texture2D>();
        pictures.LoadImage("930002", "http://localhost/profile.png", (pid, tex) => got.Add(tex));
        Engine.RunFrame(Frame);
        pictures.LoadImage("930002", "file:Web/profile_88000002.png", (pid, tex) => got.Add(tex));
        Engine.RunFrame(Frame);

        Assert.Equal(2, got.Count);
        Assert.Null(got[0]);
        Assert.Equal("profile_88000002.png", got[1].name);
    }

    // The text of the notice popup on top, answered with OK.
    static string Answer()
    {
        NoticeWindow top = Object.FindObjectsOfType(typeof(NoticeWindow)).Cast<NoticeWindow>().OrderBy(w => w.transform.localPosition.z).First();
        string text = top.GetComponentInChildren<NoticeMessage>().GetComponent<UILabel>().text;
        top.GetComponentsInChildren<NoticeButton>().First(b => b.buttonType == NoticeButton.ButtonType.OK).SendMessage("OnClick");
        Engine.RunFrame(Frame);
        return text;
    }

    [Fact]
    public void MissionsCountBuyingKillsAndGoldUpToTheirGoalAndStopOnceClaimed()
    {
        Lobby_Home home = SignedInLobby();
        MissionManager missions = Singleton<MissionManager>.Instance;
        GameUsers.GameInfo wallet = GameUsers.Instance().PlayerGameInfo;
        try
        {
            // A pack of figures counts three for its item; a kill counts only for the quest's own mob.
            missions.BuyConsumeItemQuest(40014);
            missions.IncCondValueCnt(100131, 1, true, 7001);
            missions.IncCondValueCnt(100131, 1, true, 7002);
            missions.IncCondValueCnt(100131, 1, true, 7001);
            Assert.Equal(MissionManager.QUEST_STATUS.REWARD, Quest(100009).status);
            Assert.Equal(MissionManager.QUEST_STATUS.PROGRESS, Quest(100131).status);
            Assert.Equal(2u, Quest(100131).CondValueCnt);

            // A game's gold and score count as they stand; a claim pays the reward and the quest counts no more.
            GamePlay.Instance().CombatGold = 1000;
            GamePlay.Instance().CombatScore = 10;
            missions.CombatGoldScoreQuest();
            Assert.Equal(MissionManager.QUEST_STATUS.REWARD, Quest(100101).status);
            Assert.Equal(10u, Quest(100102).CondValueCnt);
            home.GetTab(Lobby_Home.PANEL_TAB.MISSION).GetComponent<GUI_Panel_Tab_Mission>().OnClickReawrdBtn(100101);
            Assert.Equal(MissionManager.QUEST_STATUS.COMPLETE, Quest(100101).status);
            Assert.Equal(1600u, wallet.GameMoney);
            Assert.Equal(Lobby_Home.POPUP.MISSION_REWARD, home.CurrentPopup);
            missions.CombatGoldScoreQuest();
            Assert.Equal(MissionManager.QUEST_STATUS.COMPLETE, Quest(100101).status);
        }
        finally
        {
            SingletonEx<NetworkManager>.Instance.enabledNetwork = false;
        }
    }

    [Fact]
    public void AnOwnedCharacterBecomesTheLobbyCharacterAndAnotherIsOnlyShown()
    {
        Lobby_Home home = SignedInLobby();
        NetworkManager network = SingletonEx<NetworkManager>.Instance;
        GameCharacter characters = SingletonCShap<GameCharacter>.Instance;
        try
        {
            // The starting crystals buy gold, the gold a second character.
            network.BuyGameMoney(args => null, null, 51001u);
            network.BuyCharactor(args => null, null, 11001u, 0u);
            home.ChangeTabPanel(Lobby_Home.PANEL_TAB.CHARACTER);
            GameObject tab = home.GetTab(Lobby_Home.PANEL_TAB.CHARACTER);

            tab.transform.FindChild("Char2").gameObject.SendMessage("OnClick");
            Engine.RunFrame(Frame);
            Assert.Equal(2, GamePlay.Instance().SelectMainCharType);
            Assert.Equal(11000u, characters.CurrentCharID);
            Assert.Equal("루키", tab.transform.FindChild("CharName").GetComponent<UILabel>().text);

            tab.transform.FindChild("Char1").gameObject.SendMessage("OnClick");
            Engine.RunFrame(Frame);
            Assert.Equal(1, GamePlay.Instance().MainCharType);
            Assert.Equal("거너", home.GetTab(Lobby_Home.PANEL_TAB.HOME).transform.FindChild("MainCharacter").GetComponent<UILabel>().text);
            // The server keeps the choice.
            characters.CurrentCharID = 0;
            network.UserInfo(args => null);
            Assert.Equal(11001u, characters.CurrentCharID);
        }
        finally
        {
            network.enabledNetwork = false;
        }
    }
}
