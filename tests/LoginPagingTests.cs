using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The login's paging through Lobby_Login's handlers against the server stand-in, for a guest.
public class LoginPagingTests
{
    [Fact]
    public void BuddiesAreAddedAndListedPageByPage()
    {
        GameObject go = new GameObject("login");
        go.SetActive(false);
        Lobby_Login login = go.AddComponent<Lobby_Login>();
        login.LableInfo = new GameObject("info").AddComponent<UILabel>();
        login.TextBoxID = new GameObject("id").AddComponent<UIInput>();
        login.BtnLogin = new GameObject("btn").AddComponent<UIButton>();
        login.PanelLoading = new GameObject("loading");
        login.PanelLoading.AddComponent<EnterLoadPage>();
        login.PanelLoading.SetActive(false);

        GameUsers users = GameUsers.Instance();
        users.GuestLogin = true;
        users.Friends.Clear();
        SingletonEx<NetworkManager>.Instance.LoginGDMS(args => null);
        for (ulong kakaoID = 900001; kakaoID <= 900050; kakaoID++)
            users.NewGameFriends.Add(kakaoID);

        // 50 new friends are one full page, then the quests (one page) and the cleared maps follow.
        login.RequestAddBuddies(1);
        Assert.Equal(50, users.Friends.Count);
        Assert.True(login.PanelLoading.activeSelf);

        // The buddies come back in pages of 20; the later pages reach the same handler.
        users.Friends.Clear();
        SingletonEx<NetworkManager>.Instance.BuddyList(login.ResponseBuddyList, null, 1u);
        Assert.Equal(50, users.Friends.Count);
        Assert.Equal("퀘스트 정보 수신 중(1/1)", login.LableInfo.text);
        Engine.RunFrame(0f);    // the lobby load the chain asked for
    }
}
