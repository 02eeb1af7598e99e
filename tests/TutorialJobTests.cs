using Xunit;

// A new player's tutorial: the offer after the attendance popup, each step done on the controls it names
// (the pad dragged up to the mark, fire, weapon, two rolls, the mob, Moa, the skill), the finish credited
// to the tutorial mission, and the way back to the lobby.
public class TutorialJobTests
{
    [Fact]
    public void TutorialWalksItsStepsAndCreditsTheMission()
    {
        string output = HostRun.Run(HostRun.SignIn
            + "tap Popup_NOTICE_POPUP/Close;wait 1;tap Popup_LOGIN_EVENT/Close;wait 1;screen;tap OK;wait 2;screen;tap BtnNext;screen;"
            + "touch 140 180 1;screen;tap Fire;wait 5;screen;tap Weapon;screen;tap Roll;wait 5;tap Roll;screen;wait 5;screen;tap Moa;wait 5;screen;"
            + "tap Skill;wait 25;screen;tap BtnLobbyHome;wait 2;tap Popup_GAMEMODE_STORY/Close;tap MISSION;tap ACHIEV;screen");
        string[] screens = output.Split("\n=== ");

        Assert.Contains("Message: 튜토리얼을 시작하시겠습니까?", screens[1]);
        string[] steps = { "훈련 시작", "이동", "사격", "무기 교체", "구르기", "공격", "모아 소환", "스킬", "끝" };
        for (int i = 0; i < steps.Length; i++)
            Assert.Contains("LabelTitle: [" + steps[i] + "]", screens[i + 2]);
        Assert.Contains("Anchor_Tutorial/BtnLobbyHome (button)", screens[10]);
        Assert.StartsWith("LobbyScene", screens[11]);
        Assert.Contains("Desc: 튜토리얼 마치기 (1/1)", screens[11]);
        Assert.DoesNotContain("Exception", output);
    }
}
