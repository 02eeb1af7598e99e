/*
 * Checks three table classes against the data files. OptionData and ExpData are process-wide
 * singletons, and each is loaded twice, so the counts asserted must hold after a repeated Load.
 * GameSpecialUsers reads a text file that is copied beside the tests and registered as a resource
 * under a test path.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's tables read from the data files under src/Resources.
[Collection("Game state")]
public class DataTableTests
{
    [Fact]
    public void OptionBannersAndNoticesKeepOnlyRowsInUse()
    {
        OptionData option = SingletonCShap<OptionData>.Instance;
        option.Load();
        // The second Load must not double the rows: two banners and one notice remain.
        option.Load();

        Assert.Equal("1.0.0", option.GetValue(OptionData.OPTION.VERSION));
        Assert.Equal(2, option.BannerCnt);
        Assert.Equal(new uint[] { 20001, 20003 }, new[] { option.GetBannerID(0), option.GetBannerID(1) });
        Assert.Equal("file:Web/banner_3.png", option.GetBannerURL(1));
        Assert.Equal(1, option.NoticeCnt);
        Assert.Equal("file:Web/notice_1.png", option.GameNoticeURL(0));
        Assert.Equal(string.Empty, option.GetValue(99999u));
    }

    [Fact]
    public void ExpLevelIsTheHighestRowReached()
    {
        ExpData exp = SingletonCShap<ExpData>.Instance;
        exp.Load();
        exp.Load();

        Assert.Equal(1u, exp.GetLevel(0));
        // Level 2 begins at 100 exp, so 99 still reads as level 1.
        Assert.Equal(1u, exp.GetLevel(99));
        Assert.Equal(2u, exp.GetLevel(100));
        Assert.Equal(2u, exp.GetLevel(299));
        Assert.Equal(21u, exp.GetLevel(uint.MaxValue));
        Assert.Equal(300u, exp.GetExp(3));
        // A level with no row gives 0.
        Assert.Equal(0u, exp.GetExp(99));
    }

    [Fact]
    public void SpecialUsersSkipNonNumericLinesAndStopAtABlankOne()
    {
        Resources.Register("Test/Users", new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "SpecialUsers.txt"))));
        GameSpecialUsers users = new GameSpecialUsers();
        users.Load("Test/Users");

        Assert.True(users.isExistsID(11));
        Assert.True(users.isExistsID(22));
        Assert.False(users.isExistsID(33));
    }
}
