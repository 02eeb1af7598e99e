/*
 * Runs command scripts through the host and checks the printed screens for the lobby's social and
 * settings jobs. HostRun.Screens gives one entry per screen command. Where the raw output is
 * needed as well, for example for Kakao or Application log lines printed between screens, a test
 * calls HostRun.Run and splits the output itself. StarToFriend is shared by the star test and the
 * mission test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The lobby's social and settings jobs through the host, after a sign-in as Kakao user 민준 whose friends
// are 서연, 지호 and 하은 (who takes no messages): missions, mail, stars, options, coupons and Kakao Story.
public class SocialJobTests
{
    /// <summary>
    /// Prefix that brings a run to the lobby before a test's own commands. Every HostRun.Run script
    /// here starts with it except the guest test, which signs in by hand.
    /// </summary>
    const string Lobby = HostRun.Lobby;
    // The story popup's first map ranks the player and the friends; the second row's button sends 서연 a star.
    const string StarToFriend = "tap READY;tap GAMEMODE_STORY;tap Easy;tap KeronStar #2;tap OK;";

    [Fact]
    public void AFinishedMissionIsClaimedIntoTheWalletAndAnUnfinishedOneHasNoRewardButton()
    {
        // Screen 0 comes before any star is sent, screen 1 after StarToFriend and closing the
        // story popup, and screen 2 after the claim.
        string[] screens = HostRun.Screens("tap MISSION;tap DAY;screen;" + StarToFriend + "tap OK;tap Popup_GAMEMODE_STORY/Close;"
            + "tap MISSION;tap DAY;screen;tap BtnReward;screen");

        Assert.DoesNotContain("BtnReward (button)", screens[0]);
        Assert.Contains("Mission(Clone)/Desc: 친구에게 스타 1개 보내기 (1/1)", screens[1]);
        // Exactly one reward button shows: the finished star mission offers it, and unfinished
        // missions do not.
        Assert.Single(Regex.Matches(screens[1], @"BtnReward \(button\)"));
        // The claim raises gold from 1100 here to 1200 on the next screen, a reward of 100.
        Assert.Contains("Gold: 1100", screens[1]);
        Assert.Contains("Popup_MISSION_REWARD/Title: 스타 보내기", screens[2]);
        Assert.Contains("Gold: 1200", screens[2]);
        Assert.DoesNotContain("BtnReward (button)", screens[2]);
    }

    [Fact]
    public void MailsAreReceivedOneByOneAndTheMoneyOnesAllAtOnce()
    {
        // Mail(Clone) #1 is tapped twice. Once a mail is received the list closes up, so the same
        // index opens the next mail.
        string[] screens = HostRun.Screens("tap POST;screen;tap Mail(Clone) #1;screen;tap OK;tap Mail(Clone) #1;screen;tap OK;"
            + "tap BtnRecvAll;screen;tap OK;tap TabLetter;screen");

        // Four mails at first and two after two single receipts. BtnRecvAll then takes the rest,
        // after which neither a mail row nor the button is left.
        Assert.Equal(4, Regex.Matches(screens[0], @"Mail\(Clone\) \(button\)").Count);
        Assert.Contains("Message: HP 드링크 3개를 받았습니다.", screens[1]);
        Assert.Contains("Message: 스타 5개를 받았습니다.", screens[2]);
        Assert.Equal(2, Regex.Matches(screens[2], @"Mail\(Clone\) \(button\)").Count);
        Assert.Contains("Message: 우편을 모두 받았습니다.", screens[3]);
        Assert.DoesNotContain("Mail(Clone)", screens[3]);
        Assert.DoesNotContain("BtnRecvAll", screens[3]);
        Assert.Contains("Crystal: 15", screens[3]);
        Assert.Contains("Gold: 1600", screens[3]);
        Assert.Contains("Letter(Clone): 환영합니다!", screens[4]);
    }

    [Fact]
    public void AStarGoesToAFriendWithAKakaoMessageAndWaitsForItsCountdown()
    {
        string output = HostRun.Run(Lobby + "tap GAMEMODE_STORY;tap Easy;screen;tap KeronStar #2;screen;tap OK;screen;tap OK;"
            + "tap KeronStar #2;screen;tap OK;tap KeronStar #4;screen;tap OK;screen");
        // Splitting on the screen header and dropping the text before the first one makes
        // screens[i] the output of the i-th screen command. The Kakao log lines are checked in the
        // whole output.
        string[] screens = output.Split("=== ").Skip(1).ToArray();

        foreach (string friend in new[] { "NickName: 서연", "NickName: 지호", "NickName: 하은", "Picture [image profile_88000002.png]" })
            Assert.Contains(friend, screens[0]);
        Assert.Contains("Message: 서연님에게 스타를 보내시겠습니까?", screens[1]);
        Assert.Contains("[Kakao] message to 서연 (88000002): 민준님이 스타를 보냈습니다.", output);
        Assert.Contains("Message: 서연님에게 스타를 보냈습니다.", screens[2]);
        // The countdown may read a full hour or 59 minutes and fifty-odd seconds, depending on how
        // many seconds pass before the screen prints.
        Assert.Matches("KeronStar \\(button, disabled\\)\n.*KeronStar/friendWaitingLabel: (1시간 0분|59분 5.초) 남음", screens[2]);
        Assert.Matches("Message: 다음 스타까지 (1시간 0분|59분 5.초) 남았습니다.", screens[3]);
        // The friend in row four takes no messages, so the prompt offers a star alone and no Kakao
        // message to that friend appears in the log.
        Assert.Contains("Message: 하은님은 메시지를 받지 않습니다. 스타만 보내시겠습니까?", screens[4]);
        Assert.Contains("Message: 하은님에게 스타를 보냈습니다. 메시지는 보내지 않았습니다.", screens[5]);
        Assert.DoesNotContain("[Kakao] message to 하은", output);
    }

    [Fact]
    public void AGuestsEmptyRankingRowsStarButtonLocksNothing()
    {
        // The guest script closes the notice, the login event and a two-way prompt before opening
        // the story popup. The last screen follows a tap on the star button in row two.
        string output = HostRun.Run("wait 5;tap personalInfo;tap gameService;tap btnOk;tap btnGuestLogin;tap OK;wait 2;tap Popup_NOTICE_POPUP/Close;"
            + "wait 1;tap Popup_LOGIN_EVENT/Close;wait 1;tap Cancel;tap GAMEMODE_STORY;tap Easy;tap KeronStar #2;screen");
        string screen = output.Split("=== ").Last();

        Assert.Contains("NickName: 게스트", screen);
        // Tapping the star on a guest's empty row must neither disable that button nor leave an
        // input blocker on screen.
        Assert.DoesNotContain("KeronStar (button, disabled)", screen);
        Assert.DoesNotContain("InputBlocker", screen);
    }

    [Fact]
    public void OptionsAreReadBackAfterALogoutAndLeavingQuits()
    {
        // Options are changed, the player logs out and signs in again with HostRun.SignIn, and the
        // option screen after sign-in must still show every changed box ticked.
        string output = HostRun.Run(Lobby + "tap OPTION;tap EffectOff;tap BGMOff;tap PadRight;tap MessageOff;tap Help;"
            + "tap Logout;screen;tap OK;wait 3;screen;" + HostRun.SignIn + "tap OPTION;screen;tap Leave;screen;tap OK");
        string[] screens = output.Split("=== ").Skip(1).ToArray();

        // The Help tap opens a mail link through Application.OpenURL, which the host logs.
        Assert.Contains("[Application.OpenURL] mailto:help@localhost?subject=", output);
        Assert.Contains("Message: 로그아웃 하시겠습니까?", screens[0]);
        Assert.StartsWith("LogoTitleScene", screens[1]);
        foreach (string box in new[] { "EffectOff [x]", "BGMOff [x]", "PadRight [x]", "MessageOff [x]", "MessageOn [ ]" })
            Assert.Contains(box, screens[2]);
        Assert.Contains("Message: 탈퇴하시겠습니까? 모든 정보가 삭제됩니다.", screens[3]);
        // Leave, confirmed with OK, quits the application, so the quit log line comes last.
        Assert.EndsWith("[Application.Quit]", output.Trim());
    }

    [Fact]
    public void ACouponNeedsSixteenCharactersAndPaysOnce()
    {
        // The first code has 15 characters and is refused. The 16-character code pays once,
        // raising gold from 1100 to 2100, and the same code is then refused with gold unchanged.
        string[] screens = HostRun.Screens("tap OPTION;tap COUPON;type Input GOLDGIFT0000001;tap BtnOk;screen;tap OK;"
            + "type Input GOLDGIFT00000001;tap BtnOk;screen;tap OK;tap COUPON;type Input GOLDGIFT00000001;tap BtnOk;screen");

        Assert.Contains("Message: 쿠폰 번호는 16자리입니다.", screens[0]);
        Assert.Contains("Gold: 1100", screens[0]);
        Assert.Contains("Message: 쿠폰을 사용했습니다.", screens[1]);
        Assert.Contains("Gold: 2100", screens[1]);
        Assert.Contains("Message: 이미 사용한 쿠폰입니다.", screens[2]);
        Assert.Contains("Gold: 2100", screens[2]);
    }
    [Fact]
    public void AScreenshotIsPostedToKakaoStoryOnce()
    {
        string output = HostRun.Run(Lobby + "tap KakaoStory;wait 1;screen");

        // The post must name a screenshot file, and the button is disabled afterwards so a second
        // post cannot follow.
        Assert.Matches(@"\[Kakao\] story post: .*/screenshot_\d+\.png", output);
        Assert.Contains("Message: 스토리에 올렸습니다.", output);
        Assert.Contains("KakaoStory (button, disabled)", output);
    }
}
