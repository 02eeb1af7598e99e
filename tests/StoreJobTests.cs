/*
 * Drives the lobby store, inventory and mercenary screens through HostRun with scripted taps,
 * waits and "screen" dumps, then checks the dumped text. Each test builds one command string from
 * the shared Lobby or GoldPackage prefix. HostRun.Run returns the whole output, which the first
 * test splits into screens itself. HostRun.Screens returns the dumps already split.
 */
using Xunit;

// The lobby's store, inventory and mercenaries, run from the host by a new user (1000 gold and the first
// attendance day's 100, 10 crystals, the first weapon), with the server stand-in computing each answer.
public class StoreJobTests
{
    const string Lobby = HostRun.Lobby + "tap STORE;";
    // Too little gold for the costume: the gold store sells 10000 gold for the 10 crystals.
    const string GoldPackage = "tap STORE;tap STORE_ARMOR;tap Detail/Buy;tap OK;tap Gold/Slot0;tap OK;tap OK;tap Popup_STORE_GOLD/Close;";

    [Fact]
    public void BuyingWithAndWithoutFundsAndAnUnpaidCrystalPurchase()
    {
        string output = HostRun.Run(Lobby + "tap ShopItem2;screen;tap Popup_STORE_DESC/Close;tap STORE_WEAPON;tap Detail/Buy;screen;tap OK;screen;tap OK;"
            + "tap ShopItem(Clone) #2;tap Detail/Buy;screen;tap OK;tap Gold/Slot0;tap OK;tap OK;tap Popup_STORE_GOLD/Close;"
            + "tap Jewelry/Slot1;screen;tap OK;tap Crystal/Slot0;tap OK;tap Popup_STORE_CASH/Close;screen");
        // Splitting on the scene header leaves whatever precedes the first dump at index 0, so the
        // script's six "screen" commands land at indices 1 to 6.
        string[] screens = output.Split("=== LobbyScene");

        // The featured item's price, and its 1, 5 and 10 prices.
        Assert.Contains("Popup_STORE_DESC/ItemPrice: 300", screens[1]);
        Assert.Contains("Popup_STORE_DESC/LabelBuyGold10: 2700", screens[1]);
        Assert.Contains("Message: 기관총을(를) 구입하시겠습니까?", screens[2]);
        Assert.Contains("Message: 기관총 구입이 완료되었습니다.", screens[3]);
        Assert.Contains("Detail/shopItemName: 산탄총", screens[4]);
        Assert.Contains("Message: 골드가 부족합니다. 골드를 구입하시겠습니까?", screens[4]);
        Assert.Contains("Message: 크리스탈이 부족합니다. 크리스탈을 구입하시겠습니까?", screens[5]);
        // The billing line is matched against the whole output, not one screen, and the order
        // number is left as digits so any order id passes.
        Assert.Matches(@"billing: 50001 not paid \(order ORDER-\d+-\d+\)", output);
        Assert.Contains("Tab_HOME/Gold: 10100", screens[6]);
        // The 10 crystals went on the gold package and the unpaid crystal purchase credited none,
        // so the balance stays at zero.
        Assert.Contains("Tab_HOME/Crystal: 0", screens[6]);
        Assert.DoesNotContain("notice", screens[6]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void EquippingAndReleasingEachKindAndSellingOne()
    {
        // Weapons and armor are bought through their detail popups, and jewelry and vehicles
        // straight from their store slots. The inventory steps then use and release one item per
        // tab, with a dump after each step.
        string[] screens = HostRun.Screens(GoldPackage + "tap STORE_WEAPON;tap Detail/Buy;tap OK;tap OK;tap Popup_STORE_WEAPON/Close;"
            + "tap STORE_ARMOR;tap Detail/Buy;tap OK;tap OK;tap Popup_STORE_ARMOR/Close;"
            + "tap Jewelry/Slot0;tap OK;tap OK;tap Vehicle/Slot0;tap OK;tap OK;tap INVENTORY;"
            + "tap Item(Clone) #2;tap BtnUse2;tap Item(Clone) #2;screen;tap BtnDescRelease;tap Item(Clone) #2;screen;"
            + "tap BtnUse;tap Item(Clone) #1;tap BtnSell;tap OK;screen;tap OK;"
            + "tap TabArmor;tap Item(Clone);tap BtnDescUse;tap Item(Clone);screen;tap BtnDescRelease;tap Item(Clone);screen;"
            + "tap TabJewel;tap Item(Clone);tap BtnDescUse;screen;tap BtnDescRelease;screen;"
            + "tap TabVehicle;tap Item(Clone);tap BtnDescUse;screen;tap BtnDescRelease;screen");

        // The machine gun as the sub weapon (it offers release), released, then as the main weapon,
        // which frees the first weapon for sale.
        Assert.Contains("WEAPON_DESC/BtnDescRelease", screens[0]);
        Assert.Contains("WEAPON_DESC/BtnUse2", screens[1]);
        Assert.Contains("Message: 기본 소총을(를) 판매하여 100 골드를 받았습니다.", screens[2]);
        Assert.Contains("Tab_HOME/Gold: 200", screens[2]);
        // Once sold, the first weapon no longer appears by name on the inventory screen.
        Assert.DoesNotContain("labelName: 기본 소총", screens[2]);
        // Each name appears twice, once for the dump after use and once for the dump after release
        // on the same tab.
        string[] shown = { "labelName: 훈련복", "labelName: 훈련복", "labelName: 빨간 보석", "labelName: 빨간 보석", "labelName: 지프", "labelName: 지프" };
        for (int i = 0; i < shown.Length; i++)
        {
            Assert.Contains("ARMOR_DESC/" + shown[i], screens[3 + i]);
            // Even steps follow a use, so the popup offers release; odd steps follow a release, so
            // it offers use. For example, i = 0 is screens[3], armor just used, which expects
            // BtnDescRelease.
            Assert.Contains(i % 2 == 0 ? "ARMOR_DESC/BtnDescRelease" : "ARMOR_DESC/BtnDescUse", screens[3 + i]);
        }
    }

    [Fact]
    public void MercenariesHiredEquippedLevelledAndComposed()
    {
        // Each hire dumps the result popup before closing it, so two hires fill screens[0] and
        // screens[1].
        string hire = "tap Mercenary/Slot0;tap OK;screen;tap Popup_STORE_MERCENARY_RESULT/Close;";
        // Raises the open mercenary with LevelUp9 and confirms, dumps the message, then dismisses
        // it.
        string levelUp = "tap DisableLevelUpButton;tap LevelUp9;tap OK;screen;tap OK;";
        // Two hired 1-star mercenaries are equipped and released, each raised to level 10, then
        // composed. The compose result and the lobby after it are the last two dumps.
        string[] screens = HostRun.Screens(GoldPackage + "tap STORE_MERCENARY;" + hire + hire + "tap Popup_STORE_MERCENARY/Close;tap MERCENARY;"
            + "tap Mercenary(Clone) #1;tap goBtnUse;wait 0.1;screen;tap Use2 #2;tap Mercenary(Clone) #2;screen;"
            + "tap Popup_MERCENARY_DESC/Close;tap Release2 #2;tap Mercenary(Clone) #1;tap goBtnCancel;screen;"
            + "tap Mercenary(Clone) #1;" + levelUp + "tap Mercenary(Clone) #2;" + levelUp + "tap Popup_MERCENARY_DESC/Close;"
            + "tap MERCENARY_COMPOSE;tap Mercenary(Clone) #1;tap BtnComposeOk;tap OK;screen;tap Popup_MERCENARY_COMPOSE_RESULT/Close;screen");

        Assert.Contains("STORE_MERCENARY_RESULT/labelGradeWithName: [1성]", screens[0]);
        Assert.Contains("STORE_MERCENARY_RESULT/labelGradeWithName: [1성]", screens[1]);
        // The first in slot 1 (the home frame names it), the second in slot 2 (its popup offers release).
        Assert.Matches(@"goLabel_SubChar1_Name: \S+", screens[2]);
        Assert.Contains("MERCENARY_DESC/goBtnCancel", screens[3]);
        Assert.Contains("goAddFriendRight", screens[4]);
        Assert.Contains("Message: 용병이 레벨 Lv.1에서 Lv.10(으)로 올랐습니다.", screens[5]);
        Assert.Contains("Message: 용병이 레벨 Lv.1에서 Lv.10(으)로 올랐습니다.", screens[6]);
        Assert.Contains("COMPOSE_RESULT/labelGradeWithName: [2성]", screens[7]);
        Assert.Contains("Tab_HOME/Gold: 1100", screens[8]);
        // Composing consumes both 1-star mercenaries, so exactly one 2-star row remains and no
        // 1-star text does.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(screens[8], @"Grid_MERC/Mercenary\(Clone\)/labelGradeWithName: \[2성\]"));
        Assert.DoesNotContain("[1성]", screens[8]);
    }
}
