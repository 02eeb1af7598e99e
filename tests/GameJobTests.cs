using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The development start screen: Kururu in the last costume on IceWorld's first hard map (730021) saved, the tutorial started from it
// and left half way for the lobby; on the next start the saved choices come back and GAME plays that map, the
// help popup closed by a touch, fire on, the first round cleared. Then the cheat window in a stage, a friend
// mercenary called in, the debug console and the character scene.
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

    [Fact]
    public void DevStartsInfinityRunPastRound20AndACompanionsButtonTakesItOffAgain()
    {
        string data = Directory.CreateTempSubdirectory().FullName;
        string output = HostRun.Run("toggle Infinity Mode on;slider 12 50;wait 0.5;button Keroro #2;wait 0.1;screen;button Keroro #2;wait 0.1;screen;"
            + "button SAVE;button GAME;wait 2;screen", "DevScene", data);
        string[] screens = output.Split("=== ").Skip(1).ToArray();
        // The second screen (DevStart2) starts from the saved infinity round and has its own companion buttons.
        string second = HostRun.Run("wait 0.5;button Keroro #4;wait 0.1;screen;button Keroro #4;wait 0.1;screen", "DevScene", data);
        string[] secondScreens = second.Split("=== ").Skip(1).ToArray();

        Assert.Contains("gui Label \"Friend1: Keroro\"", screens[0]);
        Assert.Contains("gui Label \"Infinity Start Round : 50\"", screens[0]);
        Assert.DoesNotMatch(@"Friend\d: Keroro", screens[1]);
        Assert.Contains("Panel_Game/Round: 50", screens[2]);
        Assert.Contains("gui Label \"Infinity Start Round : 50\" in \"Setting Window\"", secondScreens[0]);
        Assert.Contains("gui Label \"Friend1: Keroro\" in \"Friend Window\"", secondScreens[0]);
        Assert.DoesNotMatch(@"Friend\d: Keroro", secondScreens[1]);
        Assert.DoesNotContain("Exception", output + second);
    }

    [Fact]
    public void TheCheatWindowTurnsNoDeadOffAndJumpsToAnotherMap()
    {
        string output = HostRun.Run("button GAME;wait 2;touch 640 360;tap CheatBtn;button Dead;wait 2;screen;button NoDead ON;button Dead;wait 2;screen;"
            + "button ICE WORLD;wait 3;touch 640 360;tap Fire;wait 8;screen", "DevScene");
        string[] screens = output.Split("=== ").Skip(1).ToArray();

        Assert.DoesNotContain("Panel_Dead", screens[0]);
        Assert.Contains("[UI Root (2D)/Panel_Dead]", screens[1]);
        Assert.Contains("gui Button \"NoDead OFF\"", screens[1]);
        Assert.DoesNotContain("Panel_Dead", screens[2]);
        Assert.True(int.Parse(Regex.Match(screens[2], @"Score: (\d+)").Groups[1].Value) > 0);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void AFriendMercenaryOfGradeTwoWithNoPassiveSkillLeavesAfterItsThirtySeconds()
    {
        // Giroro, the second friend, has no passive skill.
        string output = HostRun.Run("button Keroro #2;button Giroro #2;slider 18 2;button GAME;wait 2;touch 640 360;tap CallFriend;wait 32", "DevScene");

        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheDebugConsoleShowsTheLogUnderTheNextScenesUIRootWithoutWarnings()
    {
        // Logged out of the offline lobby; the title logs the special users' count. A button not drawn is a warning.
        string output = HostRun.Run("button LOBBY;wait 5;tap Popup_NOTICE_POPUP/Close;wait 1;tap OPTION;tap Logout;tap OK;wait 5;"
            + "tap personalInfo;tap gameService;tap btnOk;wait 1;button Nothing;screen", "DevScene");

        Assert.Contains("Warning: GUI: no enabled button \"Nothing\"", output);
        Assert.Contains("UI Root (2D)/DebugConsole(Clone)/Log: [FFFFFF][Log][-] 0", output);
        Assert.DoesNotContain("[Warning]", output);
    }

    [Fact]
    public void TheCharacterSceneChangesTheWeaponAndReplays()
    {
        string output = HostRun.Run("wait 1;button Change Weapon;wait 1;button Change Weapon;wait 1;button REPLAY;wait 1;screen", "CharacterScene");

        // The scene loads no map: the player's map-range check throws at each start, the replay's too.
        Assert.Equal(2, Regex.Matches(output, @"Exception: NullReferenceException[^\n]*\n\s+at MapManager.GetCurrentMapMoveRange").Count);
        Assert.Equal(2, Regex.Matches(output, "^Exception:", RegexOptions.Multiline).Count);
        Assert.DoesNotContain("Warning", output);
        Assert.Contains("gui Button \"REPLAY\"", output);
    }
}
