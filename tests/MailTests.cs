using System.Collections.Generic;
using System.Linq;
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
        mail.Clear();
        List<ulong> mails = null, letters = null;
        mail.GetMailList(list => mails = list);
        mail.GetLetterList(list => letters = list);

        Assert.True(mails.Count > 25);
        Assert.NotEmpty(letters);
        network.enabledNetwork = false;
    }
    [Fact]
    public void MailIsTakenOneByOneOrTheMoneyAllAtOnceAndTheListIsKeptForFiveMinutes()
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
        GameUsers.GameInfo wallet = users.PlayerGameInfo;
        uint gold = wallet.GameMoney, crystal = wallet.Crystal;

        // The welcome mails: an item, stars, crystals and gold. The gold is taken on its own.
        List<ulong> mails = null;
        mail.GetMailList(list => mails = list);
        mail.RecvPost(mails.First(m => mail.GetMail(m).ItemID == 2), list => mails = list);
        Assert.Equal(3, mails.Count);
        Assert.Equal(gold + 500, wallet.GameMoney);

        // A buddy's star mailed meanwhile shows once the list is more than five minutes old.
        Server.GameServer.Instance.SendKeronStar(users.Friends[0], users.PlayerGameID);
        mail.GetMailList(list => mails = list);
        Assert.Equal(3, mails.Count);
        Engine.RunFrame(301f);
        mail.GetMailList(list => mails = list);
        Assert.Equal(4, mails.Count);

        // Taking all takes the money (both stars' mails and the crystals) and leaves the item.
        mail.RecvPostAll(list => mails = list);
        Assert.Equal(40005u, mail.GetMail(mails.Single()).ItemID);
        Assert.False(mail.IsExistsMoneyMails());
        Assert.Equal(crystal + 5, wallet.Crystal);
        network.enabledNetwork = false;
    }
}
