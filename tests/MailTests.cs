using System.Collections.Generic;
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
        List<ulong> mails = null, letters = null;
        mail.GetMailList(list => mails = list);
        mail.GetLetterList(list => letters = list);

        Assert.True(mails.Count > 25);
        Assert.NotEmpty(letters);
        network.enabledNetwork = false;
    }
}
