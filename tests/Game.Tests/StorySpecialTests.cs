/*
 * Plays story files that contain special actions and screens, such as effects, arrival alarms,
 * camera shake, item and date cuts, the party door and the special-date outfit offer, and checks
 * what each one shows and how money and items change. PushStory opens a given boy and day. Leave
 * backs out and confirms between cases, so that every case starts fresh from the room.
 */
using UnityEngine;
using Xunit;

public class StorySpecialTests : GameTest
{
    /// <summary>
    /// Looked up again on each use, so it always refers to the StoryManager of the story that was
    /// pushed last.
    /// </summary>
    StoryManager Story { get { return Find<StoryManager>(); } }

    void Leave()
    {
        // The one-second wait lets the scene change finish before the next PushStory.
        Run("back", "tap PopupWarn.OnClickBtYes", "wait 1");
    }

    [Fact]
    public void Each_action_plays_what_its_line_asks()
    {
        StartRun(1, 2);
        ReadyMain();
        PushStory(1, 1);
        Assert.True(Story.alphaEffectObj.activeSelf);
        Assert.Equal("AlphaEffect_FI", Story.alphaEffect.currentState);
        Leave();

        // The first tap closes the alpha effect. The second tap brings in the arrival alarm, which
        // hides the story box until its message box is tapped.
        PushStory(1, 2);
        Assert.Equal("AlphaEffect_EyeTwinkle", Story.alphaEffect.currentState);
        Run("tap OnClickStoryBox");
        Assert.False(Story.alphaEffectObj.activeSelf);
        Run("tap OnClickStoryBox");
        Assert.Equal("Adrian: I am outside your door.", Story.arrivalAlarm.labelMessage.text);
        Assert.False(Story.storyBoxObj.activeSelf);
        Run("wait 1", "tap ArrivalAlarmManager.OnClickMessageBox");
        Assert.Equal("ArrivalAlarmSecond", Story.arrivalAlarm.ani.currentState);
        Assert.Equal("What should we do tonight?", Ment);
        Leave();

        PushStory(1, 3);
        // The shake moves the camera off x 0, and after half a second it is back at exactly 0.
        Assert.True(Story.cameraShake.shake > 0);
        Assert.NotEqual(0f, Story.cameraShake.transform.localPosition.x);
        Run("wait 0.5");
        Assert.Equal(0f, Story.cameraShake.transform.localPosition.x);
        Leave();

        PushStory(1, 9);
        Run("tap OnClickStoryBox", "wait 0.5", "tap OnClickStoryBox");
        // After two taps with a wait between, the centre character is drawn at half alpha.
        Assert.Equal(0.5f, Story.characterPos[(int)CharacterPos.CENTER].spriteLook[0].color.a);
        Leave();

        PushStory(1, 10);
        Run("tap OnClickStoryBox", "wait 0.5", "tap OnClickStoryBox");
        Assert.Equal("RIGHT_CH_MOVE", Story.characterPos[(int)CharacterPos.RIGHT].ani.currentState);
        Leave();

        PushStory(1, 12);
        Assert.True(Story.itemcutObj.activeSelf);
        Assert.Equal("item_letter", Story.itemcutObj.GetComponent<CutManager>().image.sprite2D.name);
        // The item cut is expected on panel depth 55, and a tap after the one-second wait closes
        // it.
        Assert.Equal(55, Story.itemcutObj.GetComponent<CutManager>().panel.depth);
        Run("wait 1", "tap OnClickStoryBox");
        Assert.False(Story.itemcutObj.activeSelf);
    }

    [Fact]
    public void Date_cut_goes_on_with_next_and_its_share_pays_once()
    {
        EnterDayStory(1, 4);
        // 5000 coins is enough to pay the charged choice that leads to the date cut.
        Save.money = 5000;
        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "tap StoryBoxManager.OnClickBtChoice Choice1Layout", "tap OnClickStoryBox");
        DatecutManager datecut = Story.datecutObj.GetComponent<DatecutManager>();
        Assert.True(datecut.gameObject.activeSelf);
        Assert.Equal("ep_datemini_1", datecut.image.sprite2D.name);
        Assert.True(datecut.btShareObj.activeSelf);

        // The balance is read after the choice was paid, so only the share bonus is measured. A
        // second share after five seconds is refused, and the balance ends exactly 200 higher.
        long money = Save.money;
        string output = Run("tap DatecutManager.OnClickBtShare");
        Assert.Contains("Twitter post: A first date with Adrian. #datinggame [image sns_ep_datemini_1_en]", output);
        Assert.Contains("Toast: Thanks for sharing! +200 coins", output);
        Assert.False(datecut.btShareObj.activeSelf);
        Assert.Contains("Toast: You have already shared this picture.", Run("wait 5", "tap DatecutManager.OnClickBtShare"));
        Assert.Equal(money + 200, Save.money);

        Run("wait 1", "tap DatecutManager.OnClickNext");
        Assert.Equal("Thank you, Mina.", Ment);
    }

    [Fact]
    public void Party_door_lets_in_the_suit_and_buying_it_and_sends_a_refusal_home()
    {
        StartRun(2, 11);
        ReadyMain();
        // Boy 2 already owning item 2 goes straight to the YES file, with no door scene.
        Boy(2).ChangeItemData(2);
        PushStory(2, 11);
        Assert.Equal("BOY2_11YES", Story.fileName);
        Leave();

        // For boy 3 the door still appears after these two calls, and the advice path ends in the
        // YES file with item 2 worn.
        Boy(3).ChangeItemData(2);
        Boy(3).ChangeItemData(2);
        PushStory(3, 11);
        Run("tap OnClickStoryBox", "tap OnClickStoryBox");
        PartyEnterManager door = Find<PartyEnterManager>();
        Assert.Equal("The guard blocks the door.", door.partyEnterMessageBox.labelString.text);
        Run("tap PartyEnterManager.OnClickBtEnter");
        Assert.Equal(PartyEnterState.ADVICEME, door.PES);
        Run("tap PartyEnterChoice.OnClickChoice1", "wait 3");
        Assert.Equal("BOY3_11YES", Story.fileName);
        Assert.Equal(2, Boy(3).wearItemData);
        Leave();

        // With 1000 coins the buy attempt ends in the ADVICEGUARD state. At 6000 the same purchase
        // leaves 1000, so the suit costs 5000.
        Save.money = 1000;
        PushStory(4, 11);
        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "tap PartyEnterManager.OnClickBtEnter");
        door = Find<PartyEnterManager>();
        Assert.Equal(PartyEnterState.BLOCK, door.PES);
        Run("tap PartyEnterChoice.OnClickChoice1", "tap PartyEnterChoice.OnClickChoice1", "tap PartyEnterPopup.OnClickBtYes");
        Assert.Equal(PartyEnterState.ADVICEGUARD, door.PES);
        Run("back");
        Save.money = 6000;
        Run("tap PartyEnterChoice.OnClickChoice1", "tap PartyEnterPopup.OnClickBtYes");
        Assert.Equal(1000, Save.money);
        Assert.True(Boy(4).IsBuyItemData(2));
        Run("back", "wait 3");
        Assert.Equal("BOY4_11YES", Story.fileName);
        Leave();

        PushStory(5, 11);
        // Choice 2 moves the door to REFUSE, and confirming there sends the boy home with the NO
        // file.
        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "tap PartyEnterManager.OnClickBtEnter", "tap PartyEnterChoice.OnClickChoice2");
        Assert.Equal(PartyEnterState.REFUSE, Find<PartyEnterManager>().PES);
        Run("tap PartyEnterChoice.OnClickChoice1", "wait 3");
        Assert.Equal("BOY5_11NO", Story.fileName);
    }

    [Fact]
    public void Special_date_offer_buys_the_outfit_or_asks_before_going_without()
    {
        StartRun(3, 13);
        ReadyMain();
        // At 5000 coins, answering yes to the outfit offer only adds a single PopupLeakMoney
        // layer, so the outfit costs more than that.
        Save.money = 5000;
        PushStory(3, 13);
        Run("tap OnClickStoryBox", "tap OnClickStoryBox");
        PopupIsBuySpecialDateItem offer = Find<PopupIsBuySpecialDateItem>();
        Assert.True(offer.viewObj[0].activeSelf);
        Run("tap PopupIsBuySpecialDateItem.OnClickOk");
        Assert.True(offer.viewObj[1].activeSelf);
        Assert.Equal("Date outfit", offer.labelItemName.text);
        Run("tap PopupIsBuySpecialDateItem.OnClickBtYes");
        Assert.Single(Find<StoryManager>().story._activeLayers.FindAll(l => l is PopupLeakMoney));
        // Declining asks before skipping, and confirming loads the NO file.
        Run("back", "tap PopupIsBuySpecialDateItem.OnClickBtNo");
        Assert.Equal("Skip this date?", Find<PopupWarn>().labelDescription.text);
        Run("tap PopupWarn.OnClickBtYes", "wait 0.5");
        Assert.Equal("BOY3_13NO", Story.fileName);
        Leave();

        Save.money = 9000;
        PushStory(4, 13);
        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "tap PopupIsBuySpecialDateItem.OnClickOk", "tap PopupIsBuySpecialDateItem.OnClickBtYes");
        // 9000 coins drop to 1000, so the outfit costs 8000, and item 3 is worn.
        Assert.Equal(1000, Save.money);
        Assert.Equal(3, Boy(4).wearItemData);
        Run("back", "wait 0.5");
        Assert.Equal("BOY4_13YES", Story.fileName);
        Leave();

        // A boy who already owns item 3 gets no offer and goes straight to the YES file.
        Boy(5).ChangeItemData(3);
        PushStory(5, 13);
        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "wait 0.5");
        Assert.Equal("BOY5_13YES", Story.fileName);
    }
}
