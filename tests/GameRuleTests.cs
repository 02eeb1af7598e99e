using UnityEngine;
using Xunit;

// Rules the stage and lobby jobs rest on, through the game's own classes.
public class GameRuleTests
{
    static TextAsset Csv(string name)
    {
        return (TextAsset)Resources.Load("CSV/" + name, typeof(TextAsset));
    }

    [Fact]
    public void MemoryPoolHandsOutItsSlotsInARing()
    {
        MemoryPool pool = new MemoryPool();
        pool.Create(new GameObject("effect"), 2);

        GameObject first = pool.GetObject();
        GameObject second = pool.GetObject();
        Assert.True(first.activeSelf);
        Assert.NotSame(first, second);
        Assert.Equal(0u, pool.GetCurrentIndex());
        pool.Reset(0);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.GetObject());
    }

    [Fact]
    public void SceneTablesFallBackForUnknownIdsAndRoundsFollowTheMode()
    {
        SceneManager scene = new GameObject("SceneManager").AddComponent<SceneManager>();
        scene.csvCharacter = Csv("Character");
        scene.csvWeapon = Csv("Weapon");
        scene.csvArmor = Csv("Armor");
        scene.csvJewel = Csv("Jewel");
        scene.csvVehicle = Csv("Vehicle");
        scene.csvRoundStory = new[] { Csv("RoundStory1001") };
        scene.csvRoundInfinity = Csv("RoundInfinity");
        CharacterData.Instance().ParseCharacter();
        WeaponData.Instance().ParseWeapon();
        InvenItemData.Instance().ParseInvenItem();
        SpawnData.Instance().ParseSpawn();
        SingletonCShap<ShopData>.Instance.Load();

        Assert.Equal(0, CharacterData.Instance().GetCharType(11000));
        Assert.Equal(-1, CharacterData.Instance().GetCharType(1));
        Assert.Equal(1, WeaponData.Instance().GetWeaponIndex(21001));
        Assert.Equal(-1, InvenItemData.Instance().GetItemIndex(ItemData.INVEN_TYPE.ARMOR, 1));
        Assert.Equal(-1, SingletonCShap<ShopData>.Instance.GetShopItemPrice(11000, ShopData.SALEMETHOD.Gold));
        Assert.Equal("비매품", SingletonCShap<ShopData>.Instance.GetStringShopItemPrice(11000, ShopData.SALEMETHOD.Gold));
        Assert.Equal("?", SingletonCShap<ShopData>.Instance.GetStringShopItemPrice(1, ShopData.SALEMETHOD.Gold));

        GamePlay.InfinityMode = true;
        int infinityRounds = SpawnData.Instance().Round.Length;
        GamePlay.InfinityMode = false;
        Assert.Equal(100, infinityRounds);
        Assert.Equal(20, SpawnData.Instance().Round.Length);
    }

    [Fact]
    public void TheFinalBossDeathIsAVictory()
    {
        GamePlay play = GamePlay.Instance();
        play.eResultType = GamePlay.RESULT_TYPE.NONE;
        play.FinalBossDead = true;

        Assert.Equal(GamePlay.RESULT_TYPE.VICTORY, play.eResultType);
        Assert.Equal(GamePlay.RESULT_TYPE.NONE, GamePlay.RESULT_TYPE.NULL);
        play.FinalBossDead = false;
        play.eResultType = GamePlay.RESULT_TYPE.NONE;
    }
}
