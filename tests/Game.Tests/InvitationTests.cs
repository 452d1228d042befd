/*
 * Plays the events of a night: a date invitation accepted or skipped, the pajama party with
 * buying, refusing or already owning the pajamas, and the full moon party. EndingTests then checks
 * which endings are offered and what choosing one does to the save. Each case sets a boy's items,
 * points or day through Boy(n) and StartRun, enters the room or leaves to Main with back and a
 * confirm, and waits in seconds until the next screen. Story file names such as BOY1_6YES tell the
 * asserts which branch was taken.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InvitationTests : GameTest
{
    [Fact]
    public void Date_invitation_arrives_and_yes_starts_the_date_and_no_skips_it()
    {
        // With ChangeItemData(3) called twice, accepting the date must report the Date outfit as
        // worn and leave wearItemData at 3.
        Boy(1).ChangeItemData(3);
        Boy(1).ChangeItemData(3);
        EnterRoomNight(1, 13);
        Run("tap RoomNight.OnClickBtStory", "wait 1");
        RoomDate date = Find<RoomDate>();
        Assert.False(date.MessageArrivalObj.activeSelf);
        Run("wait 1");
        // The message must arrive after one second and before two.
        Assert.True(date.MessageArrivalObj.activeSelf);
        Run("tap RoomDate.OnClickBtArrivalOk");
        Assert.True(date.MessageObj.activeSelf);
        // Day 13 is shown as "5/13 (Mon)", at 08:00.
        Assert.Equal("08:00", date.labelTime.text);
        Assert.Equal("5/13 (Mon)", date.labelDay.text);
        Assert.Equal("Tonight is special. Will you come?", date.labelMent.text);
        Assert.Equal("Adrian sent you a message. Read Adrian's invitation?", date.labelDescription.text);
        Assert.Contains("Toast: He is wearing the Date outfit for your special date.", Run("tap RoomDate.OnClickMessageBtYes", "wait 1"));
        Assert.Equal(3, Boy(1).wearItemData);
        Assert.Equal("Story", CurrentScene);
        Assert.Equal(StoryType.SPECIALDATE, Find<StoryManager>().storyType);

        Boy(2).ChangeSceneData(false, false);
        Run("back", "tap PopupWarn.OnClickBtYes", "wait 1");
        StartRun(2, 8);
        Boy(2).ChangeSceneData(false, true);
        // A single "wait 2" covers both the room change and the message's arrival before the OK
        // tap.
        Run("back", "wait 1", "tap Main.OnClickBtContinue", "wait 1", "tap RoomNight.OnClickBtStory", "wait 2", "tap RoomDate.OnClickBtArrivalOk", "tap RoomDate.OnClickMessageBtNo");
        Assert.Equal("Skip this date?", Find<PopupWarn>().labelDescription.text);
        Assert.Equal("The date's story will be lost.", Find<PopupWarn>().labelTip.text);
        Run("tap PopupWarn.OnClickBtYes", "wait 1");
        Assert.Equal("Choice", CurrentScene);
        // Skipping the date from day 8 moves the run to day 9 and back to Choice.
        Assert.Equal(9, Boy(2).GetSceneData().day);
    }

    [Fact]
    public void Pajama_party_offers_the_pajamas_and_goes_on_with_or_without_them()
    {
        EnterRoomNight(1, 6);
        // The pajamas cost 3000: with 1000 buying opens PopupLeakMoney, and with 4000 buying
        // leaves 1000.
        Save.money = 1000;
        Run("tap RoomNight.OnClickBtStory", "wait 1");
        RoomParty party = Find<RoomParty>();
        Assert.Equal("Pajama Party", party.labelTitleName.text);
        Run("tap RoomParty.OnClickBtJoin");
        // Right after a join tap the button is disabled, and two seconds later it takes the next
        // tap.
        Assert.Contains("(btJoin is disabled: no tap)", Run("tap RoomParty.OnClickBtJoin"));
        Run("wait 2", "tap RoomParty.OnClickBtJoin");
        Assert.True(party.spriteSignObj.activeSelf);
        Run("wait 1.5");
        Assert.Equal("Pajamas", Find<PopupRoomPartyIsBuyItem>().labelItemName.text);
        Run("tap PopupRoomPartyIsBuyItem.OnClickBtYes");
        Assert.NotNull(Find<PopupLeakMoney>());
        Run("back");
        Assert.NotNull(Find<PopupRoomPartyIsBuyItem>());
        Run("tap PopupRoomPartyIsBuyItem.OnClickBtNo");
        Assert.Equal("Go to the party without pajamas?", Find<PopupWarn>().labelDescription.text);
        // No on this warning goes back to the buy popup, which is why Yes can be tapped next.
        Run("tap PopupWarn.OnClickBtNo");
        Save.money = 4000;
        Run("tap PopupRoomPartyIsBuyItem.OnClickBtYes");
        Assert.Equal(1000, Save.money);
        Assert.Equal(1, Boy(1).wearItemData);
        Run("back", "wait 0.5");
        // Half a second after back the cover is showing, and after four more seconds the YES story
        // is loaded.
        Assert.True(party.coverObj.activeSelf);
        Run("wait 4");
        Assert.Equal("BOY1_6YES", Find<StoryManager>().fileName);

        Run("back", "tap PopupWarn.OnClickBtYes", "wait 1");
        StartRun(3, 6);
        Boy(3).ChangeSceneData(false, true);
        Run("back", "wait 1", "tap Main.OnClickBtContinue", "wait 1", "tap RoomNight.OnClickBtStory", "wait 3", "tap RoomParty.OnClickBtJoin", "wait 2");
        Run("tap PopupRoomPartyIsBuyItem.OnClickBtNo", "tap PopupWarn.OnClickBtYes", "wait 5");
        // Joining without pajamas picks the NO story.
        Assert.Equal("BOY3_6NO", Find<StoryManager>().fileName);

        // Boy 2 already has the pajamas, so no buy popup appears and after ten seconds he wears
        // them into BOY2_6YES.
        Boy(2).ChangeItemData(1);
        Boy(2).ChangeItemData(1);
        Run("back", "tap PopupWarn.OnClickBtYes", "wait 1");
        StartRun(2, 6);
        Boy(2).ChangeSceneData(false, true);
        Run("back", "wait 1", "tap Main.OnClickBtContinue", "wait 1", "tap RoomNight.OnClickBtStory", "wait 3", "tap RoomParty.OnClickBtJoin");
        Assert.Contains("Toast: He is wearing the Pajamas for the party.", Run("wait 10"));
        Assert.Equal(1, Boy(2).wearItemData);
        Assert.Equal("BOY2_6YES", Find<StoryManager>().fileName);
    }

    [Fact]
    public void Full_moon_party_goes_straight_to_the_cover()
    {
        EnterRoomNight(4, 11);
        Run("tap RoomNight.OnClickBtStory", "wait 3");
        Assert.Equal("Full Moon Party", Find<RoomParty>().labelTitleName.text);
        Run("tap RoomParty.OnClickBtJoin", "wait 2.5");
        Assert.True(Find<RoomParty>().coverObj.activeSelf);
        Run("wait 4");
        // The full moon party story file has no YES or NO suffix.
        Assert.Equal("BOY4_11", Find<StoryManager>().fileName);
    }
}

public class EndingTests : GameTest
{
    /// <summary>
    /// Returns the endings the singleton offers for boy n, in the order NORMAL, SAD, HAPPY.
    /// </summary>
    static List<EndingType> Endings(int boy)
    {
        return Singleton<BaseSingleton>.Instance.GetAchievedEndingTypes((CharacterList)boy);
    }

    [Fact]
    public void Endings_offered_follow_sad_points_and_the_love_limit()
    {
        // On a fresh save only NORMAL is offered.
        Assert.Equal(new[] { EndingType.NORMAL }, Endings(1));
        Boy(1).sadPoint = 14;
        Boy(1).happyPoint = 59;
        // sadPoint 14 and happyPoint 59 still offer only NORMAL, while 15 and 60 add SAD and
        // HAPPY, so those are the limits reached here.
        Assert.Equal(new[] { EndingType.NORMAL }, Endings(1));
        Boy(1).sadPoint = 15;
        Boy(1).happyPoint = 60;
        Assert.Equal(new[] { EndingType.NORMAL, EndingType.SAD, EndingType.HAPPY }, Endings(1));
        // A saved SAD ending drops out of the list.
        Boy(1).AddEndingSaveData(EndingType.SAD);
        // happyPoint 50 is below the 60 seen above, yet HAPPY is still offered once buffPoint 5
        // and item 1 are set.
        Boy(1).happyPoint = 50;
        Boy(1).buffPoint = 5;
        Boy(1).ChangeItemData(1);
        Assert.Equal(new[] { EndingType.NORMAL, EndingType.HAPPY }, Endings(1));
    }

    [Fact]
    public void Choosing_an_ending_saves_it_pays_it_plays_it_and_resets_the_run()
    {
        // happyPoint 70 passes the 60 limit while sadPoint stays at its default, so layout #2
        // (SAD) is disabled and #3 (HAPPY) is offered.
        Boy(2).happyPoint = 70;
        EnterRoomNight(2, 15);
        Run("tap RoomNight.OnClickBtStory", "wait 1");
        Assert.Equal("SelEnding", CurrentScene);
        Assert.Contains("(button is disabled: no tap)", Run("tap SelEnding.OnClickBtEnding BtEndingLayout#2"));
        Run("tap SelEnding.OnClickBtEnding BtEndingLayout#3");
        Assert.Equal("Watch the Happy ending?", Find<PopupWarn>().labelDescription.text);
        Assert.Equal("Your run ends after the ending.", Find<PopupWarn>().labelTip.text);
        Run("tap PopupWarn.OnClickBtYes", "wait 1");
        Assert.Equal("BOY2_15HAPPY", Find<StoryManager>().fileName);
        Assert.Equal("Bastian Happy Ending", Find<StoryManager>().LabelWhoEnding.text);
        // The ending, its cuts and the BIRDKISS skinship are saved as soon as it starts.
        Assert.True(Boy(2).IsHasEndingSaveData(EndingType.HAPPY));
        Assert.True(Boy(2).IsHasCutData(CutSaveType.HAPPYENDING) && Boy(2).IsHasCutData(CutSaveType.SLEEP));
        Assert.Contains((int)SkinshipType.BIRDKISS, Boy(2).GetListSkinshipData());
        // The run's boy is already cleared back to ME before the story plays.
        Assert.Equal(CharacterList.ME, Save.who);

        PlayStory();
        Assert.Equal("Main", CurrentScene);
        Assert.True(Boy(2).IsWatchEnding("HAPPY"));
        // After the first HAPPY ending from the starting save the points read 30, the day is back
        // to 1, and Continue shows the toast for choosing a new character.
        Assert.Equal(30, Save.membershipPoint);
        Assert.Equal(1, Boy(2).GetSceneData().day);
        Assert.Contains("Toast: Your last run ended. Choose a new character.", Run("tap Main.OnClickBtContinue"));
    }
}
