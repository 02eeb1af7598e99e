/*
 * Checks GameMail's fetching and caching for a guest. One test fills the mailbox past a page with
 * stars from buddies and expects all the mail plus letters. The other shows that a fetched list is
 * served again until more than five minutes of frames pass. Each test logs in and adds buddies
 * before turning enabledNetwork on for GameMail, then turns it off at the end.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// GameMail's paging and cache rules against the server stand-in, for a guest.
public class MailTests
{
    [Fact]
    public void EveryMailPageArrivesAndLettersAreFetchedAfterMail()
    {
        NetworkManager network = SingletonEx<NetworkManager>.Instance;
        GameUsers users = GameUsers.Instance();
        users.GuestLogin = true;
        users.Friends.Clear();
        network.LoginGDMS(args => null);
        List<ulong> kakaoIDs = new List<ulong>();
        for (ulong id = 910001; id <= 910025; id++)
            kakaoIDs.Add(id);
        network.AddBuddies(args => null, null, (ushort)1, (ushort)1, (ushort)25, (ushort)25, kakaoIDs);
        // 25 buddies send a star each: with the welcome mails, more than one page of mail.
        foreach (ulong buddy in users.Friends)
            Server.GameServer.Instance.SendKeronStar(buddy, users.PlayerGameID);
        network.enabledNetwork = true;

        GameMail mail = SingletonCShap<GameMail>.Instance;
        // Clear runs first so that a list left in this shared singleton by an earlier test cannot
        // answer the fetches below.
        mail.Clear();
        List<ulong> mails = null, letters = null;
        // The asserts follow with no frame run in between, so both callbacks must have run by the
        // time each Get call returns.
        mail.GetMailList(list => mails = list);
        mail.GetLetterList(list => letters = list);

        Assert.True(mails.Count > 25);
        Assert.NotEmpty(letters);
        network.enabledNetwork = false;
    }
    [Fact]
    public void TheMailListIsKeptForFiveMinutes()
    {
        NetworkManager network = SingletonEx<NetworkManager>.Instance;
        GameUsers users = GameUsers.Instance();
        users.GuestLogin = true;
        users.Friends.Clear();
        network.LoginGDMS(args => null);
        network.AddBuddies(args => null, null, (ushort)1, (ushort)1, (ushort)1, (ushort)1, new List<ulong> { 920001 });
        network.enabledNetwork = true;
        GameMail mail = SingletonCShap<GameMail>.Instance;
        mail.Clear();
        SingletonCShap<ItemData>.Instance.Load();
        List<ulong> mails = null;
        mail.GetMailList(list => mails = list);
        int welcome = mails.Count;

        // A buddy's star mailed meanwhile shows once the list is more than five minutes old.
        Server.GameServer.Instance.SendKeronStar(users.Friends[0], users.PlayerGameID);
        mail.GetMailList(list => mails = list);
        // This fetch is still inside the five minutes, so the kept list comes back without the new
        // star.
        Assert.Equal(welcome, mails.Count);
        // 301 seconds of game time carries the list just past 300 seconds, so the next fetch goes
        // to the server and picks up the star.
        Engine.RunFrame(301f);
        mail.GetMailList(list => mails = list);
        Assert.Equal(welcome + 1, mails.Count);
        network.enabledNetwork = false;
    }
}
