/*
 * Plays the game scene frame by frame through GameRun after a guest login and checks how a stage
 * ends. It covers who opens the dead panel and the countdown that turns it into a result, the
 * rental and character change that bring the player back, and the reward boxes with their paid
 * extra pick. It also covers a helper and drinks carried in from the lobby, the infinity restart
 * and the round time-out. Stage, Tap and Kill are the shared setup, input and death steps, and
 * each one runs frames before returning.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;
using Object = UnityEngine.Object;

// The end of a stage through the game's own classes, on the game scene the host builds, run frame by frame
// in this process after a guest login: deaths and the dead panel, its rental and change, the game end
// booked with the server, and the reward boxes.
public class StageEndTests
{
    static InGameUIControl Stage(uint map = 110001, int mercenary = 10)
    {
        // A new PlayerPrefs file on each call keeps stored prefs from carrying over between tests.
        PlayerPrefs.FilePath = Path.Combine(Directory.CreateTempSubdirectory().FullName, "PlayerPrefs.txt");
        GameUsers.Instance().GuestLogin = true;
        SingletonEx<NetworkManager>.Instance.LoginGDMS(args => null);
        GameUsers.Instance().GuestLogin = false;
        // The stage runs with enabledNetwork off, after a login with GuestLogin set only around
        // the LoginGDMS call.
        SingletonEx<NetworkManager>.Instance.enabledNetwork = false;
        SingletonCShap<MessageData>.Instance.Load();
        SingletonCShap<ShopData>.Instance.Load();
        // The player plays character type 0. The change test depends on this, since it expects
        // type 0 to be left out of the offered characters.
        GameRun.Stage(map, mercenary).MainCharType = 0;
        Run(2f);
        return GameObject.Find("UI Root (2D)").GetComponent<InGameUIControl>();
    }

    /// <summary>
    /// Paths are relative to the UI root. One frame after OnClick lets the click take effect before
    /// the asserts read the UI.
    /// </summary>
    static void Tap(string path)
    {
        GameObject.Find("UI Root (2D)").transform.FindChild(path).gameObject.SendMessage("OnClick");
        Run(Frame);
    }

    static void Kill(GameObject character)
    {
        // The tests count 1000 damage with the true flag as lethal here. Half a second lets the
        // death and the panel logic that follows it run.
        character.GetComponent<Character>().OnDamage(1000f, true);
        Run(0.5f);
    }

    static uint Gold
    {
        get { return GameUsers.Instance().PlayerGameInfo.GameMoney; }
    }

    [Theory]
    [InlineData(110001u, GamePlay.RESULT_TYPE.LOSE)]
    [InlineData(10000001u, GamePlay.RESULT_TYPE.VICTORY)]
    public void OnlyThePlayersDeathOpensTheDeadPanelWhoseCountdownEndsTheStage(uint map, GamePlay.RESULT_TYPE end)
    {
        InGameUIControl ui = Stage(map);
        GamePlay gp = GamePlay.Instance();
        // A friend's death must leave the dead panel shut.
        Kill(CharacterManager.Friend[0]);
        Assert.False(gp.IsShowDeadPanel);

        Kill(CharacterManager.Player);
        Assert.True(ui.Panel_Dead.activeSelf);
        Assert.Equal(GamePlay.RESULT_TYPE.NONE, gp.eResultType);
        // 10.5 seconds with no tap lets the dead panel's countdown run out. The result is a loss
        // on map 110001 and a victory on map 10000001.
        Run(10.5f);

        Assert.Equal(end, gp.eResultType);
        Assert.True(gp.ResultScene);
        Assert.False(ui.Panel_Dead.activeSelf);
        Assert.True(ui.Panel_Finish.activeSelf);
        // Three boxes carry a reward once the finish panel shows.
        Assert.Equal(3, ui.Panel_Reward_select.GetComponentsInChildren<Box>().Count(b => b.IsSet));
    }

    [Fact]
    public void RentalIsBoughtAndBringsAFreshCharacterAndTheNextDeathEndsTheStageAtOnce()
    {
        InGameUIControl ui = Stage();
        Kill(CharacterManager.Player);
        // Gold is read after the death, so the drop of exactly 200 is the rental price.
        uint gold = Gold;
        Tap("Panel_Dead/BtnRental");
        // The two-way notice confirms the rental, and the one-way notice acknowledges it.
        Tap("Panel_popup_notice_2way(Clone)/OK");
        Tap("Panel_popup_notice_1way(Clone)/OK");

        Character rented = CharacterManager.Player.GetComponent<Character>();
        Assert.Equal(gold - 200, Gold);
        Assert.False(rented.IsDying);
        Assert.Equal(rented.MaxHP, rented.HP);
        Assert.False(ui.Panel_Dead.activeSelf);

        // Past the change's protection; a rented Dororo comes back once by himself.
        for (int i = 0; i < 4 && GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.NONE; i++)
        {
            // Each pass waits 6.5 seconds, past the protection, and then kills again. Four passes
            // leave room for the rented character's one self-revival before the result becomes a
            // loss.
            Run(6.5f);
            Kill(CharacterManager.Player);
        }
        Assert.Equal(GamePlay.RESULT_TYPE.LOSE, GamePlay.Instance().eResultType);
        Assert.True(ui.Panel_Finish.activeSelf);
    }

    [Fact]
    public void AChangeItemOnTheDeadPanelOffersTheOwnedCharactersOtherThanTheOneInPlay()
    {
        InGameUIControl ui = Stage();
        // Item 40003 gives the dead panel's change button something to use. HaveCharacter is
        // overridden to own types 0 and 1 and restored after the tap.
        SingletonEx<NetworkManager>.Instance.BuyItem(args => null, null, 40003u, 0u);
        int[] owned = GamePlay.Instance().HaveCharacter;
        GamePlay.Instance().HaveCharacter = new[] { 1, 1, 0, 0, 0 };
        Kill(CharacterManager.Player);
        Tap("Panel_Dead/BtnChange");

        GUI_BtnChangeCharacter[] buttons = ui.Panel_CharacterChange.GetComponent<GUI_PanelChangeCharacter>().Buttons;
        Assert.True(ui.Panel_CharacterChange.activeSelf);
        // With type 0 in play, only the button for owned type 1 is enabled.
        Assert.Equal(new[] { false, true, false, false, false }, buttons.Select(b => b.GetComponent<BoxCollider>().enabled));
        Tap("Panel_CharacterChange/Char1");
        GamePlay.Instance().HaveCharacter = owned;

        Assert.Equal(1, CharacterManager.Player.GetComponent<Character>().CharacterType);
        Assert.False(CharacterManager.Player.GetComponent<Character>().IsDying);
        Assert.False(ui.Panel_CharacterChange.activeSelf);
        Assert.Equal(GamePlay.RESULT_TYPE.NONE, GamePlay.Instance().eResultType);
    }

    [Fact]
    public void RewardsAreDealtOneABoxAndAnExtraPickNeedsTheCrystalPrice()
    {
        // Two rewards fill two of the three boxes; more rewards than boxes go straight to the result.
        InGameUIControl ui = Stage();
        // Two rewards set two of the three boxes. Four rewards, more than there are boxes, close
        // the panel and open the story result.
        Reward reward = ui.Panel_Reward_select.GetComponent<Reward>();
        ui.Panel_Reward_select.SetActive(true);
        List<Reward.Data> two = new List<Reward.Data> { new Reward.Data { ItemID = 40005, ItemCnt = 1 }, new Reward.Data { ItemID = 40001, ItemCnt = 1 } };
        reward.ShowPanelReward(2u, two);
        Assert.Equal(2, ui.Panel_Reward_select.GetComponentsInChildren<Box>().Count(b => b.IsSet));
        reward.ShowPanelReward(4u, two.Concat(two).ToList());
        Assert.False(ui.Panel_Reward_select.activeSelf);
        Assert.True(ui.Panel_Result_Story.activeSelf);

        // After the free pick, one more needs the crystal price of shop 60022 (5): short of it the
        // crystal store is offered and the boxes stay shut.
        ui = Stage();
        // Calling LoadResult directly with a loss set opens the reward panel without playing the
        // stage.
        GamePlay.Instance().eResultType = GamePlay.RESULT_TYPE.LOSE;
        SceneManager.GetGUIManagerScript().LoadResult();
        Run(2f);
        Box[] boxes = ui.Panel_Reward_select.GetComponentsInChildren<Box>();
        Tap("Panel_Reward_select/Box0");
        Run(2f);
        // 4 crystals is one short of the price of 5, so the store prompt shows and no box opens.
        // With 5 crystals the two boxes that were not picked unlock and the button hides.
        GameUsers.Instance().PlayerGameInfo.Crystal = 4;
        Tap("Panel_Reward_select/BtnOneMore");
        Assert.Equal("크리스탈이 부족합니다. 크리스탈을 구입하시겠습니까?",
            GameObject.Find("UI Root (2D)").transform.FindChild("Panel_popup_notice_2way(Clone)/Message").GetComponent<UILabel>().text);
        Assert.DoesNotContain(boxes, b => b.collider.enabled);
        GameUsers.Instance().PlayerGameInfo.Crystal = 5;
        Tap("Panel_Reward_select/BtnOneMore");
        Assert.Equal(2, boxes.Count(b => b.collider.enabled));
        Assert.False(reward.buttonOneMore.gameObject.activeSelf);
    }

    [Fact]
    public void AStageFromTheLobbyTakesAtMostThreeOfTheAccountsHPDrinksAndAFriendsHelperAtItsGradeAndLevel()
    {
        // SocialRuleTests.SignedInLobby gives a lobby with the network on, so the purchases and
        // the buddy list below reach the server.
        Lobby_Home home = SocialRuleTests.SignedInLobby();
        NetworkManager network = SingletonEx<NetworkManager>.Instance;
        // The inventory is emptied first, so the drink count depends only on this purchase and the
        // cap of three.
        SingletonCShap<GameInven>.Instance.Clear();
        network.BuyItem(args => null, null, 40025u, 0u);
        // A buddy equips a mercenary composed to grade 2 and levelled to 10.
        Server.GameServer server = Server.GameServer.Instance;
        // The Body casts read the new buddy from index 2, each bought mercenary from index 3 and
        // the composed item from index 1. The friend ends up with one composed helper, equipped
        // and upgraded.
        ulong friend = ((List<Server.GameServer.Buddy>)server.AddBuddies(GameUsers.Instance().PlayerGameID, 1, 1, new List<ulong> { 88000002 }).Body[2])[0].GameID;
        server.BuyMoney(friend, 51001, 1);
        ulong[] mercenaries = Enumerable.Range(0, 2).Select(i => ((List<Server.Account.Item>)server.BuyItem(friend, 60001, 0).Body[3])[0].Idx).ToArray();
        Server.Account.Item helper = ((List<Server.Account.Item>)server.ComposeItem(friend, 60023, mercenaries[0], mercenaries[1]).Body[1])[0];
        server.EquipItem(friend, helper.Idx, helper.ItemID, 4);
        server.UpgradeItem(friend, 60030, helper.ItemID, helper.Idx);
        // BuddyList brings the friend's helper over to the client, which makes it appear among the
        // assisting friends.
        network.BuddyList(args => null, null, (ushort)1);

        // The login event and a two-way prompt from the new account's lobby are closed before the
        // ready tab takes taps.
        Tap("Popup_LOGIN_EVENT/Close");
        Tap("Panel_popup_notice_2way(Clone)/Cancel");
        Tap("Tab_READY/GAMEMODE_STORY");
        Run(1f);
        Tap("Popup_GAMEMODE_STORY/btnGameStart");
        Run(1f);
        GameUsers users = GameUsers.Instance();
        // Rows are numbered among friends with a non-zero assist ID, so the friend's index in that
        // filtered list names its row.
        Tap("Popup_FRIEND_MERCENARY/FriendMercGrid/Friend" + users.Friends.Where(id => users.GetAssistID(id) != 0).ToList().IndexOf(friend));
        // The helper arrives in SubChar[1] at grade 2 and level 10, as it was built on the server.
        Assert.Equal(2u, GamePlay.Instance().SubChar[1].Grade);
        Assert.Equal(10u, GamePlay.Instance().SubChar[1].Level);
        Tap("Popup_FRIEND_MERCENARY/BtnStart");
        Run(4f);

        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal(3, GamePlay.Instance().CurrentEquipHPDrinkCnt);
    }

    [Fact]
    public void TheLastInfinityRoundClearedStartsTheStageAgainOneClearHigherWithStrongerMobs()
    {
        Stage(10000001);
        GamePlay gp = GamePlay.Instance();
        // Setting FinalRoundCount to 1 makes the first round the last, so clearing it restarts the
        // stage.
        gp.FinalRoundCount = 1;
        // Up to 30 one-second passes hit every spawned, living mob until ClearCount rises.
        for (int i = 0; i < 30 && gp.ClearCount == 0; i++)
        {
            foreach (MobScript mob in Object.FindObjectsOfType(typeof(MobScript)).Cast<MobScript>().Where(m => !m.IsSpawn && !m.IsDying))
                mob.OnDamage(100000f, true, false);
            Run(1f);
        }
        Run(3f);

        Assert.Equal(1u, gp.ClearCount);
        Assert.Equal(1u, gp.CurrentRoundCount);
        // After the restart the round counter is back at 1 and the final round becomes 100.
        Assert.Equal(100u, gp.FinalRoundCount);
        // Level 1 adds a fifth to the table's HP, infinity three tenths on top.
        MobScript spawned = Object.FindObjectsOfType(typeof(MobScript)).Cast<MobScript>().First();
        // With 1000 HP in the table, a mob would have 1000 × 1.2 × 1.3 = 1560, compared to three
        // decimals.
        Assert.Equal(MobData.Instance().MobArray[spawned.MobIndex].MaxHP * 1.2f * 1.3f, spawned.MaxHP, 3);
    }

    [Fact]
    public void WithTimeOutOnARoundRunningPastItsTimeLosesTheStage()
    {
        // Nobody fights: no mercenary along.
        InGameUIControl ui = Stage(mercenary: -1);
        // NoDeadMode keeps the player alive, so only the time-out can end the stage. It is still
        // running at 50 seconds and lost by 70.
        GameOption.ActiveTimeOut = GameOption.NoDeadMode = true;
        Run(50f);
        Assert.Equal(GamePlay.RESULT_TYPE.NONE, GamePlay.Instance().eResultType);
        Run(20f);
        // Both static options are cleared before the asserts, so later tests in this process start
        // without them.
        GameOption.ActiveTimeOut = GameOption.NoDeadMode = false;

        Assert.Equal(GamePlay.RESULT_TYPE.LOSE, GamePlay.Instance().eResultType);
        Assert.True(ui.Panel_Finish.activeSelf);
    }
}
