/*
 * Tests the coin shop and the ways it pays: in-app packs, premium packages, offerwalls, daily
 * videos, visits to social pages and shares, along with the top bar's money display. In-app
 * purchases are tapped to show that a cancel pays nothing, and then reported as paid through
 * Day7InappManager.ReportPaidPurchase to show what a real purchase credits. Most payouts are
 * checked a second time to confirm they are given once. Where an offerwall or ad is asked for, the
 * test looks for that line in the run output.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void Shop_shows_videos_and_money_and_an_untouched_close_opens_offerwall_one()
    {
        ReadyMain();
        Save.SetIsJoinEvent(ChargeEventType.YOUTUBE);
        Run("tap Main.OnClickBtCoin");
        PopupCharge charge = Find<PopupCharge>();
        // No videos have been watched yet today, and the shop's money label matches the save.
        Assert.Equal("0/5", charge.labelNumberOfVideo.text);
        Assert.Equal(Save.money.ToString(), charge.labelMoney.text);
        // The event buttons are indexed by event value minus one. Their parent's second child is
        // the marker that stays active only for events not yet joined.
        Assert.False(charge.eventBts[(int)ChargeEventType.YOUTUBE - 1].transform.parent.GetChild(1).gameObject.activeSelf);
        Assert.True(charge.eventBts[(int)ChargeEventType.INSTAGRAM - 1].transform.parent.GetChild(1).gameObject.activeSelf);
        // Closing the shop without touching anything asks for offerwall 1.
        Assert.Contains("offerwall 1 asked for", Run("back"));

        Run("tap TopbarManager.OnClickBtMoney");
        Assert.NotNull(Find<PopupCharge>());
    }

    [Fact]
    public void Coin_packs_pay_only_for_a_paid_purchase()
    {
        ReadyMain();
        long money = Save.money;
        Run("tap Main.OnClickBtCoin");
        // Every in-app pack is tapped and reports a cancel. After waiting, the money must not have
        // changed.
        foreach (ChargeInAppType pack in System.Enum.GetValues(typeof(ChargeInAppType)))
            Assert.Contains("cancelled, nothing paid", Run("tap PopupCharge.OnClickBtInApp " + pack));
        Run("wait 1");
        Assert.Equal(money, Save.money);

        // A reported paid purchase credits its 3300 coins and 50 membership points, and it reports
        // the buy.
        Day7InappManager.ReportPaidPurchase(new Day7InappManager.Product { product_id = "sp_g_silver_3300", product_give_cash = 3300, product_bonus = 50 });
        string output = Run("wait 1");
        Assert.Equal(money + 3300, Save.money);
        Assert.Equal(50, Save.membershipPoint);
        Assert.Contains("Toast: You got 3300 coins and 50 membership points!", output);
        Assert.Contains("buy reported: sp_g_silver_3300 3300", output);
    }

    [Fact]
    public void Premium_offer_opens_daily_until_ticked_and_each_package_pays_and_hides_its_button()
    {
        EnterMain();
        Assert.NotNull(Find<PopupPremium>());
        // A cancelled package leaves the 500 the save holds, with the big-coin package unbought
        // and its button still shown.
        Assert.Contains("cancelled, nothing paid", Run("tap Day7InappManager.InappPurchase sp_g_package1_11000"));
        Assert.Equal(500, Save.money);
        Assert.True(!Save.IsBuyPremium(PremiumType.BIGCOIN) && Find<PremiumManager>().btPremiumCoinObj.activeSelf);
        // Ticking the option not to show the offer today stops it from opening on the next boot.
        Run("tap PopupPremium.OnClickBtNView");
        Assert.True(Find<PopupPremium>().checkObj.activeSelf);
        player.Boot();
        EnterMain();
        Assert.DoesNotContain("PopupPremium", Run("show"));

        PremiumManager premium = Find<PremiumManager>();
        // Reporting all three packages pays 150000, 80000 and 65000 on top of 500, hides the coin
        // and pajama buttons, and dresses all five boys in item 1.
        foreach (string id in new[] { "sp_g_package1_11000", "sp_g_package2_4400", "sp_g_package3_5500" })
            Day7InappManager.ReportPaidPurchase(new Day7InappManager.Product { product_id = id });
        string output = Run("wait 1");
        Assert.Contains("Toast: Big coin package: +150000 coins", output);
        Assert.Equal(150000 + 80000 + 65000 + 500, Save.money);
        Assert.True(Save.IsBuyPremium(PremiumType.BIGCOIN) && Save.IsBuyPremium(PremiumType.SMALLCOIN));
        Assert.False(premium.btPremiumCoinObj.activeSelf);
        Assert.False(premium.btPremiumPajamaObj.activeSelf);
        for (int i = 1; i <= 5; i++) Assert.Equal(1, Boy(i).wearItemData);
    }

    [Fact]
    public void Offerwalls_open_by_button_and_a_completed_offer_pays()
    {
        ReadyMain();
        Run("tap Main.OnClickBtCoin");
        // Each free-charge layout opens its own offerwall, and the top bar can open one too.
        Assert.Contains("offerwall 1 asked for", Run("tap PopupCharge.OnClickBtFreeCharge FreeChargeLayout#1"));
        Assert.Contains("offerwall 2 asked for", Run("tap PopupCharge.OnClickBtFreeCharge FreeChargeLayout#2"));
        Assert.Contains("offerwall Nas asked for", Run("tap PopupCharge.OnClickBtFreeCharge FreeChargeLayout#3"));
        Assert.Contains("offerwall Tapjoy asked for", Run("tap TopbarManager.OnClickBtFreeCharge FreeChargeLayout#9"));
        long money = Save.money;
        // A completed offer reported for 1500 credits exactly that amount.
        Day7OfferwallAds.ReportOfferwallSuccess(1500);
        Assert.Contains("Toast: You got 1500 coins!", Run("wait 1"));
        Assert.Equal(money + 1500, Save.money);
    }

    [Fact]
    public void Videos_pay_300_five_times_a_day()
    {
        ReadyMain();
        Run("tap Main.OnClickBtCoin");
        long money = Save.money;
        // Each of five videos pays 300 and moves the counter up by one, for a total of 1500.
        for (int i = 1; i <= 5; i++)
        {
            Assert.Contains("Toast: You got 300 coins!", Run("tap PopupCharge.OnClickBtFreeCharge FreeChargeLayout#5", "wait 1.5"));
            Assert.Equal(i + "/5", Find<PopupCharge>().labelNumberOfVideo.text);
        }
        Assert.Equal(money + 1500, Save.money);
        // A sixth video is refused with a toast and pays nothing.
        Assert.Contains("Toast: You have watched all 5 videos today.", Run("tap PopupCharge.OnClickBtFreeCharge FreeChargeLayout#5", "wait 1.5"));
        Assert.Equal(money + 1500, Save.money);
    }

    [Fact]
    public void Social_pages_pay_once_after_a_visit_and_no_joins_without_pay()
    {
        ReadyMain();
        long money = Save.money;
        Run("tap Main.OnClickBtCoin", "tap PopupCharge.OnClickBtEvent FACEBOOKLIKE");
        // Confirming the visit opens the page and pays 300. Tapping again later pays nothing.
        string output = Run("tap PopupOpenUrl.OnClickBtYes", "wait 0.5");
        Assert.Contains("Application.OpenURL: https://www.facebook.com/examplestudio.us/", output);
        Assert.Contains("Toast: Thanks for visiting! +300 coins", output);
        Assert.Equal(money + 300, Save.money);
        Run("wait 2", "tap PopupCharge.OnClickBtEvent FACEBOOKLIKE", "wait 0.5");
        Assert.Equal(money + 300, Save.money);

        // Opening the YouTube event and backing out marks it as joined but pays nothing.
        Run("wait 2", "tap PopupCharge.OnClickBtEvent YOUTUBE", "back");
        Assert.True(Save.GetIsJoinEvent(ChargeEventType.YOUTUBE));
        Assert.Equal(money + 300, Save.money);

        // Following from the top bar pays a second 300 and marks that event as joined.
        Run("back", "tap TopbarManager.OnClickSocial twitter", "tap PopupOpenUrl.OnClickBtYes", "wait 0.5");
        Assert.Equal(money + 600, Save.money);
        Assert.True(Save.GetIsJoinEvent(ChargeEventType.TWITTERFOLLOW));
    }

    [Fact]
    public void Recommend_share_posts_the_store_link_with_the_app_image_and_pays()
    {
        ReadyMain();
        long money = Save.money;
        Run("tap Main.OnClickBtCoin");
        // The recommend share posts the store link with the app image and pays 300, then disables
        // its button and shows it crossed out.
        string output = Run("tap PopupCharge.OnClickBtEvent TWITTERSHARE");
        Assert.Contains("Twitter post: I'm spending my nights with this game: https://example.com/datinggame #datinggame [image sns_app_en]", output);
        Assert.Contains("Toast: Thanks for sharing! +300 coins", output);
        Assert.Equal(money + 300, Save.money);
        UIButton share = Find<PopupCharge>().eventBts[(int)ChargeEventType.TWITTERSHARE - 1];
        Assert.Equal("btn_b_x", share.normalSprite);
        Assert.False(share.enabled);
    }

    [Fact]
    public void Top_bar_money_follows_each_change_with_its_signed_gap()
    {
        ReadyMain();
        TopbarManager topbar = Find<TopbarManager>();
        // After each change, the label shows the new balance and a money animation shows the
        // signed difference. Contains is used for -200 because the +700 animation may still be
        // active.
        Save.money += 700;
        Run("wait 0.5");
        Assert.Equal(Save.money.ToString(), topbar.labelMoney.text);
        Assert.Equal("+700", topbar.MoneyAniParent.GetComponentsInChildren<MoneyAni>(false)[0].labelValue.text);
        Save.money -= 200;
        Run("wait 0.5");
        Assert.Equal(Save.money.ToString(), topbar.labelMoney.text);
        Assert.Contains(topbar.MoneyAniParent.GetComponentsInChildren<MoneyAni>(false), m => m.labelValue.text == "-200");
    }
}

/// <summary>
/// Checks when ads and the short-money prompt are asked for, by looking for their lines in the run
/// output.
/// </summary>
public class AdTests : GameTest
{
    [Fact]
    public void Money_prompt_opens_for_a_dearer_buy_and_yes_opens_offerwall_two()
    {
        EnterRoomNight(1, 2);
        // With 1000 coins the 5000 outfit cannot be bought, so Yes on the prompt asks for
        // offerwall 2 without changing the money.
        Save.money = 1000;
        Run("wait 0.5", "tap LookChangeItem#2.OnClickBtBuy");
        Assert.NotNull(Find<PopupLeakMoney>());
        Assert.Contains("offerwall 2 asked for", Run("tap PopupLeakMoney.OnClickBtYes"));
        Assert.Equal(1000, Save.money);
    }

    [Fact]
    public void Ads_front_after_the_first_entry_icon_under_popups_mid_after_day_three()
    {
        // The first entry asks for no front ad, only a popup ad. The main icon is shown, hides
        // while the shop is open, and is shown again after waiting three seconds.
        string first = Run("send DestroyObj", "tap OnClickIllust", "wait 1", "tap PopupApplyClicked", "wait 1");
        Assert.DoesNotContain("front ad asked for", first);
        Assert.Contains("popup asked for: sleepingdeliverygb", first);
        Assert.True(Day7ADLib.Instance.isMainIconShown);
        Run("tap Main.OnClickBtCoin");
        Assert.False(Day7ADLib.Instance.isMainIconShown);
        Run("wait 3");
        Assert.True(Day7ADLib.Instance.isMainIconShown);

        // Starting a new entry with progress on day 3 asks for the front ad, and playing that
        // day's story asks for a mid ad.
        StartRun(1, 3);
        Boy(1).ChangeSceneData(false, true);
        player.Boot();
        Assert.Contains("front ad asked for", Run("send DestroyObj", "tap OnClickIllust", "wait 1"));
        LoadBundles();
        Run("tap Main.OnClickBtContinue", "wait 1", "tap RoomNight.OnClickBtStory", "wait 1");
        Assert.Contains("mid ad asked for", PlayStory());
    }
}
