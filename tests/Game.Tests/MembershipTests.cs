/*
 * Covers the membership card, the grade-up popup, the affection gauges, and the phone's day-based
 * popups reached through continue. Each test puts saved points, purchases or scene data in place
 * first, then reads the labels and states of the popup that opens. The rewards that follow from a
 * share or a review are checked to pay only once.
 */
using UnityEngine;
using Xunit;

public class MembershipTests : GameTest
{
    [Fact]
    public void Card_shows_name_grade_and_points_to_go_and_hides_them_at_the_top()
    {
        EnterRoomNight(1, 2);
        // 160 points is Silver, and the label reports 140 still needed for the next grade, which
        // puts that grade at 300.
        Save.membershipPoint = 160;
        Run("back", "tap RoomNight.OnClickBtCarde");
        PopupCard card = Find<PopupCard>();
        Assert.Equal("Mina Kim", card.LabelName.text);
        Assert.Equal(Save.GetUserName().GetCodeString(), card.LabelNumber.text);
        Assert.Equal("Grade: Silver", card.LabelCardeGradeName.text);
        Assert.Equal("140 points to the next grade", card.LabelLevelValue.text);
        Assert.Equal(0.3f, card.slider.value, 3);
        Run("tap PopupCard.OnClickBtGuide");
        Assert.NotNull(Find<PopupCardGuide>());

        // The card can be opened from both RoomNight and RoomManager. At 1000 points, the VIP
        // grade hides the points-to-go row completely.
        Run("back", "back");
        Save.membershipPoint = 1000;
        Run("back", "tap RoomManager.OnClickBtCard");
        Assert.Equal("Grade: VIP", Find<PopupCard>().LabelCardeGradeName.text);
        Assert.False(Find<PopupCard>().LevelValueObj.activeSelf);
    }

    [Fact]
    public void Grade_up_buffs_the_boys_shows_the_best_one_and_its_share_pays_once()
    {
        // Giving BOY2 the only happy points makes him the boy the grade-up popup shows.
        Boy(2).happyPoint = 10;
        ReadyMain();
        // A paid purchase worth 1100 with a bonus of 120 lifts the grade to Silver, and the Silver
        // buff of 3 reaches BOY4 even though he was not involved.
        Day7InappManager.ReportPaidPurchase(new Day7InappManager.Product { product_id = "sp_g_silver_1100", product_give_cash = 1100, product_bonus = 120 });
        Run("wait 1");
        Assert.Equal(MembershipGrade.SILVER, Save.membershipGrade);
        Assert.Equal(3, Boy(4).buffPoint);
        PopupLevelUpMembership levelUp = Find<PopupLevelUpMembership>();
        Assert.Equal(CharacterList.BOY2, levelUp.characterManager.who);
        Assert.Equal("Your membership went up? Bastian is proud of you.", levelUp.labelMessage.text);
        Run("tap PopupLevelUpMembership.OnClickBtVoice");
        Assert.True(AudioController.IsPlaying("BOY2_LEVELUP"));

        long money = Save.money;
        // The share both posts and pays 300, then hides its button. Tapping again after five
        // seconds must not pay a second time.
        string output = Run("tap PopupLevelUpMembership.OnClickBtShare");
        Assert.Contains("Twitter post: I reached the SILVER grade! https://play.google.com/store/apps/details?id=com.example.datinggame #datinggame", output);
        Assert.Contains("Toast: Thanks for sharing! +300 coins", output);
        Assert.False(levelUp.btShareObj.activeSelf);
        Run("wait 5", "tap PopupLevelUpMembership.OnClickBtShare");
        Assert.Equal(money + 300, Save.money);
    }

    [Fact]
    public void Affection_gauges_show_each_boys_total_against_his_limit()
    {
        // BOY2's 90 fills his gauge to 100% and uses the full box sprite. BOY3's 25 plus his buff
        // of 5 totals 30, which shows as half, at 0.5.
        Boy(2).happyPoint = 90;
        Boy(3).happyPoint = 25;
        Boy(3).buffPoint = 5;
        EnterRoomNight(1, 2);
        Run("back", "tap RoomNight.OnClickLike");
        PopupLike like = Find<PopupLike>();
        // The gauge arrays are indexed by boy number, so index 1 is BOY2 and index 2 is BOY3.
        Assert.Equal("100%", like.sliderValue[1].text);
        Assert.Equal("p07_gauge_box2", like.sliderValueBg[1].spriteName);
        Assert.Equal("50%", like.sliderValue[2].text);
        Assert.Equal(0.5f, like.sliders[2].value, 3);
        Assert.Equal("p07_gauge_box1", like.sliderValueBg[2].spriteName);
    }

    [Fact]
    public void Day_six_in_the_phone_opens_the_gauges_and_day_two_asks_for_a_review_once()
    {
        // On day 6 of BOY2's run, continue opens the affection gauges.
        StartRun(2, 6);
        ReadyMain();
        Run("tap Main.OnClickBtContinue", "wait 1");
        Assert.NotNull(Find<PopupLike>());

        Boy(2).ChangeSceneData(true);
        Run("back", "back", "wait 1");
        // On day 2 of BOY4's run, continue opens the review prompt. Its OK opens the store link
        // and sets dontGetReviewReward.
        StartRun(4, 2);
        Run("tap Main.OnClickBtContinue", "wait 1");
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.datinggame", Run("tap PopupReviewManager.OnClickOk"));
        Assert.True(Save.dontGetReviewReward);
        Run("back", "wait 1", "tap Main.OnClickBtContinue", "wait 1");
        Assert.Equal("Choice", CurrentScene);
        // Find throws when the popup is absent, which shows that the review prompt is not asked a
        // second time.
        Assert.Throws<GamePlayer.PlayerException>(() => Find<PopupReviewManager>());
    }
}
