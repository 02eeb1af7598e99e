/*
 * Runs the host's command script from the title through consent and sign-in, once with Kakao and
 * once as a guest, and checks that the output of each run reaches the lobby scene.
 */
using Xunit;

// The start: title, consent, Kakao sign-in and the game-server login, through to the lobby load.
public class LoginJobTests
{
    [Fact]
    public void SignInRunsTheLoginChainToTheLobbyLoad()
    {
        // The first btnOk tap comes before either consent box is ticked, so the output must report
        // that button as disabled.
        string output = HostRun.Run("wait 5;screen;tap btnOk;tap personalInfo;tap gameService;tap btnOk;tap btnKakaoLogin;wait 2;screen");

        Assert.Contains("LabelVersion: v.1.0.0", output);
        Assert.Contains("Agree/btnOk (button, disabled)", output);
        Assert.Contains("btnOk does not take taps now", output);
        Assert.Contains("=== LobbyScene", output);
    }

    [Fact]
    public void GuestIsToldWhatGuestsLackThenLogsIn()
    {
        string output = HostRun.Run("wait 5;tap personalInfo;tap gameService;tap btnOk;tap btnGuestLogin;screen;tap OK;wait 2;screen");

        Assert.Contains("Message: 게스트로 로그인합니다.", output);
        Assert.Contains("=== LobbyScene", output);
    }
}
