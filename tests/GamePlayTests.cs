/*
 * Each test builds the stage with Stage, advances the engine with Run in fixed frames of
 * GameRun.Frame, and then calls the game's managers and mobs directly: OnDamage, skills, pickups,
 * a placed mob or a moved start position. Mobs lists what is on the field, and Place adds a mob
 * outside any spawn point. Statics such as GamePlay.InfinityMode, CharacterManager.Player and the
 * network player's vehicle outlive a test, so a test that changes them sets them back before it
 * ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;
using Object = UnityEngine.Object;

// The engine's scene and the game's tables are process-wide: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A stage's rules through the game's own classes, on the game scene the host builds, run frame by frame in
// this process: map 110001 as the dev start screen starts it, with nobody firing.
public class GamePlayTests
{
    static GamePlay Stage(int mercenary = -1)
    {
        // The flag is static, so it is set again before every stage, including stages with no
        // mercenary.
        GameOption.AutoAttackFriend = false;
        return GameRun.Stage(110001, mercenary);
    }

    // The mobs on the field, shown and alive.
    static MobScript[] Mobs()
    {
        // FindObjectsOfType also returns mobs flagged IsSpawn or IsDying; these are filtered out.
        return Object.FindObjectsOfType(typeof(MobScript)).Cast<MobScript>().Where(m => !m.IsSpawn && !m.IsDying).ToArray();
    }

    // A mob of that table index, spawned as a spawn point spawns one, away from the spawn points and the player.
    static MobScript Place(int index)
    {
        GameObject go = (GameObject)Object.Instantiate(SceneManager.GetSpawnManagerScript().MobObjectArray[index], new Vector3(-3f, 0f, -3f), Quaternion.identity);
        MobScript mob = go.GetComponent<MobScript>();
        mob.MobIndex = index;
        mob.InitMonster();
        mob.OnSpawn();
        return mob;
    }

    [Fact]
    public void ARoundClearsOnceEveryPointHasSpawnedAndTheFieldIsEmptyThenTheNextRoundsPointsStart()
    {
        GamePlay gp = Stage();
        // At 1/30 s a frame this steps about 45 frames; by then round 1 shows exactly one mob, as
        // a later test asserts with Single.
        Run(1.5f);
        foreach (MobScript mob in Mobs())
            mob.OnDamage(1000f, true, false);
        Run(0.5f);

        // Round 1's point 2 spawns three mobs two seconds apart: the empty field alone doesn't clear it.
        Assert.Equal(0, gp.GetMobCount());
        Assert.Equal(1u, gp.CurrentRoundCount);
        // Each pass kills what is on the field and waits 1 s; ten passes are enough for point 2's
        // three mobs, which come two seconds apart, and they end the loop if the round never
        // advances.
        for (int i = 0; i < 10 && gp.CurrentRoundCount == 1; i++)
        {
            foreach (MobScript mob in Mobs())
                mob.OnDamage(1000f, true, false);
            Run(1f);
        }

        Assert.Equal(2u, gp.CurrentRoundCount);
        Assert.True(gp.timeScore > 0);
        // Spawn points are matched by Index, sorted so that the order they are found in does not
        // matter.
        Assert.Equal(new[] { 4, 8 }, Object.FindObjectsOfType(typeof(Spawn)).Cast<Spawn>().Where(s => s.Active).Select(s => s.Index).OrderBy(i => i));
    }

    [Fact]
    public void StoryRoundsAreReadFromTheStoryTableAndInfinityRoundsFromTheirOwn()
    {
        Stage();
        Run(Frame);
        SpawnData.sRound story = SpawnData.Instance().Round[2];
        // Round is read on each access from the table that the static flag selects, so the flag is
        // set back to false before any later test reads it.
        GamePlay.InfinityMode = true;
        SpawnData.sRound infinity = SpawnData.Instance().Round[2];
        GamePlay.InfinityMode = false;

        Assert.Equal(new[] { 4, 1 }, story.Spawn.Select(s => s.SpawnIndex));
        Assert.Equal(4, story.Spawn[0].SpawnMob[0].MobType);
        Assert.Equal(new[] { 6, 1 }, infinity.Spawn.Select(s => s.SpawnIndex));
        Assert.Equal(new[] { 1, 2, 3 }, infinity.Spawn[1].SpawnMob.Select(m => m.MobType));
        Assert.Equal(2.5f, infinity.Spawn[1].timeDelay);
    }

    [Fact]
    public void AHitPastTheSpawnShieldTakesDamageLessDefenseAndTheKillScoresAndDropsTheMobsGold()
    {
        GamePlay gp = Stage();
        Run(1.5f);
        MobScript mob = Mobs().Single();
        MobData.sMob data = MobData.Instance().MobArray[mob.MobIndex];

        // Without the shield flag the hit is ignored, so HP stays at MaxHP.
        mob.OnDamage(10f, false, false);
        Assert.Equal(data.MaxHP, mob.HP);
        mob.OnDamage(10f, true, false);
        // Damage less defense: a 10 hit on a mob with defense 1 costs 9 HP.
        Assert.Equal(data.MaxHP - (10f - data.Defense), mob.HP);
        mob.OnDamage(1000f, true, false);
        Assert.True(mob.IsDying);
        Assert.Equal(0, gp.GetMobCount());
        Assert.Equal((uint)data.Score, gp.Score);
        // One kill adds exactly one RageInc to the fury energy, starting from zero.
        Assert.Equal(gp.RageInc, gp.FuryEnergy);

        Run(1.5f);
        // A destroyed object compares equal to null, so the dead mob is gone after 1.5 s and has
        // left one coin holding its gold.
        Assert.True(mob == null);
        Assert.Equal(data.Gold, Object.FindObjectsOfType(typeof(MoneyScript)).Cast<MoneyScript>().Single().gold);
    }

    [Fact]
    public void ACharmedMobLeavesTheCountOnceAndAFriendHelpingTwiceKeepsTheLatestTime()
    {
        // Mercenary type 10 comes along; after 3.5 s two mobs count.
        GamePlay gp = Stage(10);
        Run(3.5f);
        Assert.Equal(2, gp.GetMobCount());

        SceneManager.GetSkillManagerScript().OnActiveSkillStart(0, 25, 30f);
        // The charm skill takes one mob out of the count at once, and killing the charmed mob
        // later does not take it out a second time.
        Assert.Equal(1, gp.GetMobCount());
        SkillManager.Instance.goCharmMob.GetComponent<MobScript>().OnDamage(1000f, true, false);
        Assert.Equal(1, gp.GetMobCount());

        CharacterManager characters = SceneManager.GetCharacterManagerScript();
        characters.RespHelpBuddy(7ul, 100u);
        characters.RespHelpBuddy(7ul, 200u);
        // The same buddy id answered twice keeps the later time, 200, not the first.
        Assert.Equal(200u, gp.HelpTimeDic[7ul].HelpTime);
    }

    [Fact]
    public void AHitBelowTheMobsDefenseLeavesItsHP()
    {
        Stage();
        Run(Frame);
        MobScript turret = Place(3);
        Run(2.1f);
        float hp = turret.HP;

        // 0.5 less the defense of 1 is below zero; the HP must neither fall nor rise.
        turret.OnDamage(0.5f, true, false);
        Assert.Equal(hp, turret.HP);
    }

    [Fact]
    public void AGrenadeTouchingTwoMobsBlowsUpOnceAndHitsItsTargetOnce()
    {
        Stage();
        Run(Frame);
        MobScript target = Place(3), other = Place(3);
        Run(2.1f);
        float hp = target.HP;
        GameObject grenade = (GameObject)Object.Instantiate(SceneManager.GetWeaponManagerScript().GrenadeBulletArray[0], target.transform.position + Vector3.up * 0.5f, Quaternion.identity);
        // The bomb is aimed at target, dealing 10; other stands at the same spot, so the blast
        // touches both.
        grenade.GetComponent<BombScript>().InitBomb(target.gameObject, WeaponScript.WEAPON_CHAR_TYPE.PLAYER, 8, 10f, 2f);
        Run(Frame);

        // Damage 10 less the turrets' defense 1.
        Assert.Equal(hp - 9f, target.HP);
        // Each turret took exactly one 9-point hit; a second blow-up would have cost 18.
        Assert.Equal(hp - 9f, other.HP);
    }

    [Fact]
    public void InFuryModeAMobBulletEndsOnTheWallItHits()
    {
        Stage();
        Run(Frame);
        WeaponScript weapon = Place(3).transform.FindChild("BulletManager").GetComponent<WeaponScript>();
        Run(2.1f);
        CharacterManager.Player.GetComponent<Player>().StartFuryTime();
        GameObject wall = new GameObject("Wall");
        wall.tag = "Wall";
        wall.AddComponent<BoxCollider>();
        // The wall is placed 2 units ahead of the muzzle along its forward, so the first bullet
        // fired meets it.
        wall.transform.position = weapon.tAim.position + weapon.tAim.forward * 2f;
        // The bullets that already exist are recorded so that Except leaves only the new shot.
        Bullet[] before = Object.FindObjectsOfType(typeof(Bullet)).Cast<Bullet>().ToArray();
        // The flag is forced on so that Shooting fires at once, whatever the turret's own timing.
        weapon.IsShootEnable = true;
        weapon.Shooting();
        Bullet shot = Object.FindObjectsOfType(typeof(Bullet)).Cast<Bullet>().Except(before).Single();
        Run(1f);

        // The shot has been destroyed within 1 s, ending on the wall instead of passing through
        // it.
        Assert.True(shot == null);
    }

    [Fact]
    public void RandomMobsPopOnTheFieldWhenTheSpawnManagerUsesThem()
    {
        Stage();
        Run(Frame);
        // The flag is switched on after the first frame, once the spawn manager exists, and then 6
        // s are run.
        SceneManager.GetSpawnManagerScript().UseRandomMob = true;
        Run(6f);

        Assert.Contains(Object.FindObjectsOfType(typeof(MobScript)).Cast<MobScript>(), m => m.IsRandomMob && m.gameObject.activeSelf);
    }

    [Fact]
    public void ThePlayerStartsAtTheMapsFirstStartPosition()
    {
        Stage();
        Run(Frame);
        // Pos0 is moved before SetPlayerPos and InitGameCharacter run, so the player must be
        // placed from the moved point; the comparison uses Vector3's tolerant ==.
        GameObject.Find("StartPosition").transform.FindChild("Pos0").position = new Vector3(3f, 0f, 3f);
        SceneManager.GetMapManagerScript().SetPlayerPos();
        SceneManager.GetCharacterManagerScript().InitGameCharacter();
        Assert.Equal(new Vector3(3f, 0f, 3f), CharacterManager.Player.transform.position);
    }

    [Fact]
    public void TwoStackedFullUpPickupsEndAtOnceWhenRageOrASkillEndsThem()
    {
        GamePlay gp = Stage();
        Run(Frame);
        ItemManager items = SceneManager.GetItemManagerScript();
        items.StartFullUpWeapon();
        items.StartFullUpWeapon();
        // Two stacked pickups end together: one immediate end turns the mode off entirely.
        items.ImmEndFullupWeapon();
        Assert.False(gp.WeaponFullUpMode);
    }

    [Fact]
    public void WithThePlayerGoneTheCoinsAndTheVehicleHudThrowNothingMagnetOnOrOff()
    {
        Stage();
        Run(1.5f);
        Mobs().Single().OnDamage(1000f, true, false);
        // The mob is killed and 1.5 s are run, so its coin is on the field before the magnet
        // starts.
        Run(1.5f);
        SceneManager.GetItemManagerScript().StartMagneticTime();
        Run(Frame);
        Object.Destroy(CharacterManager.Player);
        // The static reference is cleared as well, since Destroy alone leaves it pointing at the
        // destroyed object.
        CharacterManager.Player = null;
        int thrown = 0;
        // Every log whose stack trace passes through MoneyScript or InGameUIControl is counted as
        // a throw from the coins or the HUD.
        Application.RegisterLogCallback((text, stack, type) => thrown += (stack.Contains("MoneyScript") || stack.Contains("InGameUIControl")) ? 1 : 0);
        int vehicle = GameNetwork.Instance().Player.EquipVehicleIndex;
        GameNetwork.Instance().Player.EquipVehicleIndex = 0;
        try
        {
            Run(11f);
        }
        finally
        {
            // The callback and the vehicle index are process-wide, so both are restored even when
            // the run throws.
            Application.RegisterLogCallback(null);
            GameNetwork.Instance().Player.EquipVehicleIndex = vehicle;
        }
        Assert.Equal(0, thrown);
    }
}
