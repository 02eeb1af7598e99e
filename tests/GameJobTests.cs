using System.Text.RegularExpressions;
using Xunit;

// A stage from the development start screen: GAME with map 110001, the help popup closed by a touch, fire
// on, the first round cleared.
public class GameJobTests
{
    [Fact]
    public void DevStartGamePlaysTheFirstRoundToItsClear()
    {
        string output = HostRun.Run("button Kururu;screen;button GAME;wait 2;screen;touch 640 360;wait 8;screen;tap Fire;wait 8;screen", "DevScene");

        Assert.Contains("gui Label \"Player : Kururu\"", output);
        Assert.Contains("[UI Root (2D)/HelpAnchor]", output);
        Assert.Contains("Panel_Game/Round: 1", output);
        Assert.Contains("Anchor_Fire/Fire (button)", output);
        string last = output.Substring(output.LastIndexOf("=== GameScene"));
        Assert.Contains("Panel_Game/Round: 2", last);
        Assert.True(int.Parse(Regex.Match(last, @"Score: (\d+)").Groups[1].Value) > 0);
        Assert.True(int.Parse(Regex.Match(last, @"Gold: (\d+)").Groups[1].Value) > 0);
        Assert.DoesNotContain("Exception", output);
    }
}
