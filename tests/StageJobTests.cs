using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// A stage started from the lobby and played to its end, through the host: the story start that costs a
// star, bought in the star store when none is left, the win with its reward picks, the loss given up on
// the dead panel, and a death continued after the in-game gold store.
public class StageJobTests
{
    // Map 110001 through the friend-mercenary popup, the help closed by a touch.
    const string Start = "tap GAMEMODE_STORY;wait 1;tap btnGameStart;wait 1;tap BtnStart;wait 3;touch 640 360;wait 1;";

    [Fact]
    public void EachStoryStartTakesAStarAndWithNoneLeftAStarBoughtInTheStarStoreStartsTheStage()
    {
        string output = HostRun.Run(HostRun.Lobby + string.Concat(Enumerable.Repeat(Start + "screen;tap BtnPause;tap Home;wait 4;", 5))
            + "tap GAMEMODE_STORY;wait 1;screen;tap btnGameStart;wait 1;tap BtnStart;wait 3;screen;tap OK;wait 1;screen;"
            + "tap KeronStar/Slot0;tap OK;wait 1;tap OK;tap Popup_STORE_KERONSTAR/Close;wait 1;screen;" + Start + "screen;wait 22;tap BtnGiveUp;wait 3;screen");
        string[] screens = output.Split("=== ").Skip(1).ToArray();

        Assert.Equal(6, screens.Count(s => s.StartsWith("GameScene") && s.Contains("Panel_Game/Round: 1")));
        // The account has no HP drink until its mail is taken.
        Assert.Contains("Anchor_Left/HPDrink/Label: 0", screens[0]);
        Assert.Contains("levelBtns/Easy (button)", screens[5]);
        Assert.Contains("levelBtns/Normal (button, disabled)", screens[5]);
        Assert.StartsWith("LobbyScene", screens[6]);
        Assert.Contains("Message: 스타가 없습니다. 스타를 구입하시겠습니까?", screens[6]);
        Assert.Contains("[UI Root (2D)/Popup_STORE_KERONSTAR]", screens[7]);
        // The star store closes to the READY tab that the story popup was opened from.
        Assert.Contains("[UI Root (2D)/Tab_READY]", screens[8]);
        Assert.DoesNotContain("Popup_STORE_KERONSTAR", screens[8]);
        Assert.StartsWith("GameScene", screens[9]);
        // Given up on the dead panel, the stage is lost.
        Assert.Contains("[UI Root (2D)/Panel_Finish]", screens[10]);
        Assert.DoesNotContain("Panel_Game", screens[10]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void AWonStageBooksTheRewardGoldAndTwoPicksOneOfThemPaidThenReturnsToTheLobby()
    {
        // The HP drink mail first; the HUD shows the drinks, one drunk once hurt, the roll's cooldown and the boss's notice.
        string output = HostRun.Run(HostRun.Lobby + "tap POST;tap Mail(Clone) #1;tap OK;tap READY;" + Start + "screen;tap Roll;wait 1;screen;wait 7;tap HPDrink;wait 1;screen;"
            + "tap Fire;" + string.Concat(Enumerable.Repeat("wait 1;screen;", 30)) + string.Concat(Enumerable.Repeat("tap HPDrink;tap Skill;wait 3;", 5))
            + "wait 20;screen;tap Box1;wait 2;tap BtnOneMore;wait 1;tap Box0;wait 2;tap BtnResult;wait 1;screen;tap GoLobby;wait 5;screen");
        string[] screens = output.Split("=== ").Skip(1).ToArray();

        Assert.Contains("Anchor_Left/HPDrink/Label: 3", screens[0]);
        Assert.Contains("Anchor_Roll/Roll/Label: 4", screens[1]);
        Assert.Contains(screens, s => s.Contains("Panel_ItemActive/BOSS_SPAWN [image BOSS_SPAWN]"));
        Assert.Contains("Anchor_Left/HPDrink/Label: 2", screens[2]);
        Assert.Contains("[UI Root (2D)/Panel_Finish]", screens[^3]);
        Assert.Contains("Panel_Reward_select/Box1 (button)", screens[^3]);
        Assert.DoesNotContain("Box1/getItems", screens[^3]);
        Assert.Contains("Panel_Result_Story/item2_1/itemName", screens[^2]);
        Assert.Contains("Panel_Result_Story/item2_2/itemName", screens[^2]);
        Assert.Contains("Panel_Result_Story/RewardGold: 100", screens[^2]);
        Assert.Contains("Panel_Result_Story/GoLobby (button)", screens[^2]);
        Assert.StartsWith("LobbyScene", screens[^1]);
        Assert.Contains("Tab_HOME/Crystal: 5", screens[^1]);
        Assert.True(int.Parse(Regex.Match(screens[^1], @"Tab_HOME/Gold: (\d+)").Groups[1].Value) >= 1200);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ADeathShortOfGoldIsContinuedAfterTheInGameGoldStoreAndTheLostStagesCrystalStoreClosesBackToTheBoxes()
    {
        // The machine gun leaves 100 gold, short of the rental's 200.
        string output = HostRun.Run(HostRun.Lobby + "tap STORE;tap STORE_WEAPON;tap Detail/Buy;tap OK;wait 1;tap OK;tap Close;tap READY;" + Start
            + "wait 22;screen;tap BtnRental;tap OK;wait 1;screen;tap Gold/Slot0;tap OK;wait 1;tap OK;tap Popup_STORE_GOLD/Close;wait 1;screen;"
            + "tap BtnRental;tap OK;wait 1;tap OK;wait 2;screen;wait 60;screen;wait 2;tap Box2;wait 2;tap BtnOneMore;wait 1;tap OK;wait 1;screen;"
            + "tap Popup_STORE_CASH/Close;wait 1;screen;tap BtnResult;wait 1;screen;tap GoMercenary;wait 5;screen");
        string[] screens = output.Split("=== ").Skip(1).ToArray();

        Assert.Contains("[UI Root (2D)/Panel_Dead]", screens[0]);
        Assert.Matches(@"Panel_Dead/DeadCount: \d", screens[0]);
        Assert.Contains("Panel_Dead/BtnChange (button, disabled)", screens[0]);
        Assert.Contains("Panel_Dead/BtnRental (button)", screens[0]);
        Assert.Contains("Popup_STORE_GOLD/Gold/Slot0/shopItemName: 골드 10000", screens[1]);
        Assert.DoesNotContain("Panel_Dead", screens[1]);
        // The gold store closes back to the dead panel; the rental then continues the stage.
        Assert.Contains("[UI Root (2D)/Panel_Dead]", screens[2]);
        Assert.DoesNotContain("Popup_STORE_GOLD", screens[2]);
        Assert.Contains("Panel_Game/Round: 1", screens[3]);
        Assert.DoesNotContain("Panel_Dead", screens[3]);
        // The rented character's death ends the stage; an extra pick with no crystals left offers the crystal store.
        Assert.Contains("[UI Root (2D)/Panel_Finish]", screens[4]);
        Assert.DoesNotContain("Panel_Game", screens[4]);
        Assert.Contains("Popup_STORE_CASH/Crystal/Slot0 (button)", screens[5]);
        Assert.Contains("Panel_Reward_select/BtnResult (button)", screens[6]);
        Assert.DoesNotContain("Popup_STORE_CASH", screens[6]);
        Assert.DoesNotContain("Panel_Dead", screens[6]);
        Assert.Contains("Panel_Result_Story/item1_1/itemName", screens[7]);
        Assert.Contains("Panel_Result_Story/RewardGold: 0", screens[7]);
        Assert.StartsWith("LobbyScene", screens[8]);
        Assert.Contains("[UI Root (2D)/Popup_STORE_MERCENARY]", screens[8]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void AnInfinityRunGivenUpShowsItsRoundAndScoreAndRanksThePlayerFirst()
    {
        // Fire for a while, then stop and fall.
        string output = HostRun.Run(HostRun.Lobby + "tap SELECT_GAMEMODE;wait 1;screen;tap btnGameStart;wait 1;tap BtnStart;wait 3;touch 640 360;wait 1;"
            + "tap Fire;wait 8;tap AutoFire;tap AutoFire;wait 16;tap BtnGiveUp;wait 3;tap Box0;wait 2;tap BtnResult;wait 1;screen;"
            + "tap GoLobby;wait 5;tap SELECT_GAMEMODE;wait 1;screen");
        string[] screens = output.Split("=== ").Skip(1).ToArray();

        Assert.DoesNotContain("위", screens[0]);
        Assert.Matches(@"Panel_Result_Infinity/Round: Round \d", screens[1]);
        Assert.Matches(@"Panel_Result_Infinity/Score: Score [1-9]", screens[1]);
        Assert.Matches(@"Rank\(Clone\)/rank:  1 위\s+[^\n]*/score: [1-9]\d*\s+[^\n]*/NickName: 민준", screens[2]);
        Assert.DoesNotContain("Exception", output);
    }
}
