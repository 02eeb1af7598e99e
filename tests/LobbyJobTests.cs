/*
 * One host run signs in and prints a screen after each step. Splitting the output on the
 * LobbyScene header gives one part per printed screen, with part 0 holding whatever came before
 * the first screen. The asserts index those parts in print order.
 */
using Xunit;

// The lobby after a sign-in: the day's notice and attendance, the frame with the player's wallet, the
// banners, and tabs and popups opened and closed from their buttons.
public class LobbyJobTests
{
    [Fact]
    public void LobbyOpensWithNoticeAttendanceAndWorkingTabs()
    {
        string output = HostRun.Run(HostRun.SignIn + "screen;"
            + "tap Popup_NOTICE_POPUP/Close;wait 1;screen;tap Popup_LOGIN_EVENT/Close;wait 1;tap Cancel;screen;"
            + "tap MISSION;tap DAY;screen;tap OPTION;tap COUPON;screen;tap Popup_COUPON/Close;tap Popup_OPTION/Close;"
            + "tap STORE;tap STORE_ARMOR;screen;tap Popup_STORE_ARMOR/Close;screen");
        // screens[1] is the lobby on arrival, [2] after the notice is closed, and [3] after
        // attendance and the tutorial offer are dismissed; then the mission tab, the coupon popup,
        // and the armor store open and closed.
        string[] screens = output.Split("=== LobbyScene");

        Assert.Contains("Popup_NOTICE_POPUP/ImageTexture [image notice_1.png]", screens[1]);
        Assert.Contains("Popup_LOGIN_EVENT/LabelText: 누적 출석 1일차 보상이 지급 되었습니다.", screens[2]);
        Assert.Contains("Popup_LOGIN_EVENT/RewardSet0/labelValue: 100", screens[2]);
        foreach (string shown in new[] { "PlayerName: 민준", "PlayerLevel: Lv. 1", "Crystal: 10", "Gold: 1100", "MainCharacter: 리더",
            "Banner0/Picture [image banner_1.png]", "Banner1/Picture [image banner_3.png]" })
            Assert.Contains(shown, screens[3]);
        Assert.Contains("Grid_MISSION/Mission(Clone)/Title: 스타 보내기", screens[4]);
        Assert.Contains("[UI Root (2D)/Popup_COUPON]", screens[5]);
        Assert.Contains("Grid_SHOP_ARMOR/ShopItem(Clone)/shopItemName: 훈련복", screens[6]);
        // While the armor store is open no Tab_ entry is printed; once it is closed the store tab
        // shows again.
        Assert.DoesNotContain("[UI Root (2D)/Tab_", screens[6]);
        Assert.Contains("[UI Root (2D)/Tab_STORE]", screens[7]);
        Assert.DoesNotContain("Popup_STORE_ARMOR", screens[7]);
        Assert.DoesNotContain("Exception", output);
    }
}
