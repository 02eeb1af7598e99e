using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The development start screen: Kururu in the last costume on IceWorld's first hard map (730021) saved, the tutorial started from it
// and left half way for the lobby; on the next start the saved choices come back and GAME plays that map, the
// help popup closed by a touch, fire on, the first round cleared.
public class GameJobTests
{
    [Fact]
    public void DevStartSavesItsChoicesAndPlaysTheFirstRoundToItsClear()
    {
        string data = Directory.CreateTempSubdirectory().FullName;
        string first = HostRun.Run("button Kururu;button IceWorld;slider 1 2;slider 14 11;button SAVE;button TUTORIAL;wait 1;screen;tap BtnExit;tap Home;wait 2;screen", "DevScene", data);
        string output = HostRun.Run("screen;button GAME;wait 2;screen;touch 640 360;wait 8;screen;tap Fire;wait 8;screen", "DevScene", data);

        Assert.Contains("LabelTitle: [훈련 시작]", first);
        Assert.Contains("=== LobbyScene", first);
        Assert.Contains("gui Label \"Player : Kururu\"", output);
        Assert.Contains("gui Label \"Map : IceWorld\"", output);
        Assert.Contains("gui Label \"Map Level : 2\"", output);
        Assert.Contains("gui Label \"Armor : 11\"", output);
        Assert.Contains("[UI Root (2D)/HelpAnchor]", output);
        Assert.Contains("Panel_Game/Round: 1", output);
        Assert.Contains("Anchor_Fire/Fire (button)", output);
        string last = output.Substring(output.LastIndexOf("=== GameScene"));
        Assert.Contains("Panel_Game/Round: 2", last);
        Assert.True(int.Parse(Regex.Match(last, @"Score: (\d+)").Groups[1].Value) > 0);
        Assert.True(int.Parse(Regex.Match(last, @"Gold: (\d+)").Groups[1].Value) > 0);
        Assert.DoesNotContain("Exception", first + output);
    }
}
