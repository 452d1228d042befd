/*
 * Exercises the night room: which boy and outfit it shows, which scene each story day leads to,
 * and the wardrobe's buy, wear and preview flow. It also checks the share reward and how owned
 * outfits feed love and membership points. Prices, money and points are set directly on the save,
 * and the results are read from the wardrobe items and popups the taps reach.
 */
using UnityEngine;
using Xunit;

public class RoomNightTests : GameTest
{
    [Fact]
    public void Night_room_shows_the_boy_and_sends_each_day_to_its_scene()
    {
        // Item 3 is set on BOY2 beforehand, so the night room must draw his body sprite with that
        // outfit.
        Boy(2).ChangeItemData(3);
        EnterRoomNight(2, 2);
        CharacterManager boy = Find<CharacterLookChangeManager>().characterManager_Origin;
        Assert.Equal(CharacterList.BOY2, boy.who);
        Assert.Equal("BOY2_body_3", boy.spriteLook[(int)LookChangeItemType.BODY].sprite2D.name);
        Assert.True(AudioController.IsPlaying("bgm_room_2"));

        // Each pair is a story day and the scene its story button must open: day 4 leads to a
        // date, day 6 to a party, day 15 to ending selection, and day 7 to a plain story.
        foreach (var dayScene in new[] { (4, "RoomDate"), (6, "RoomParty"), (15, "SelEnding"), (7, "Story") })
        {
            // The boy's scene data is cleared before each pass, so StartRun places him on exactly
            // that day and marks him as waiting in the night room.
            Boy(2).DeleteSceneData();
            StartRun(2, dayScene.Item1);
            Boy(2).ChangeSceneData(false, true);
            Run("back", "wait 1", "tap Main.OnClickBtContinue", "wait 1");
            Assert.Equal("RoomNight", CurrentScene);
            Run("tap RoomNight.OnClickBtStory", "wait 1");
            Assert.Equal(dayScene.Item2, CurrentScene);
            Run("wait 2.5");
            // A running Story asks for confirmation before going back, while the other scenes
            // leave with a single back press.
            if (CurrentScene == "Story") Run("back", "tap PopupWarn.OnClickBtYes", "wait 1");
            else Run("back", "wait 1");
        }
        Assert.Equal("RoomNight", CurrentScene);
        Run("tap RoomNight.OnClickBtStory", "wait 1");
        PlayStory();
        // Finishing day 7's story and choosing BOY2 in the phone moves the room to day 8.
        Run("tap Select_Phone.OnClickBtLogin", "tap IconSelect#2.OnClickIcon", "tap PopupSelect.OnClickSelect", "wait 1");
        Assert.Equal("8DAY", Find<RoomManager>().labelDay.text);
        Run("back", "wait 1");
        Assert.Equal("Main", CurrentScene);
    }

    [Fact]
    public void Wardrobe_buys_wears_and_previews_outfits()
    {
        EnterRoomNight(1, 2);
        Save.money = 10000;
        LookChangeItemManager wardrobe = Find<LookChangeItemManager>();
        // The wardrobe starts open, so the first tap closes it and the second opens it again.
        Run("wait 1", "tap LookChangeItemManager.OnClickBtOpen");
        Assert.Equal("LookChangeItemViewAni_CLOSE", wardrobe.ani.currentState);
        Run("tap LookChangeItemManager.OnClickBtOpen");
        Assert.Equal("LookChangeItemViewAni_OPEN", wardrobe.ani.currentState);
        LookChangeItem suit = Find<LookChangeItem>(2);
        Assert.Equal("Party suit", suit.LabelName.text);
        Assert.Equal("+5", suit.LabelHappyPoint.text);
        Assert.Equal("5000", suit.LabelPrice.text);
        Assert.Equal(LookChangeState.NBUY, suit.lookChangeState);

        // Hovering over the buy button shows BOY1 in item 2 on the preview, and hovering out hides
        // the preview.
        Run("tap LookChangeItem#2.BtBuyHoverOver");
        CharacterManager_Preview preview = Find<CharacterLookChangeManager>().characterManager_Preview;
        Assert.True(preview.gameObject.activeSelf);
        Assert.Equal("BOY1_body_2", preview.spriteLook[(int)LookChangeItemType.BODY].sprite2D.name);
        Run("tap LookChangeItem#2.BtBuyHoverOut");
        Assert.False(preview.gameObject.activeSelf);

        Run("tap LookChangeItem#2.OnClickBtBuy");
        Assert.Equal("Buy the Party suit for Adrian?", Find<PopupIsBuyLookChangeItem>().labelDescription.text);
        // Buying takes 5000 from 10000, puts the suit on, and adds its 30 membership points.
        Run("tap PopupIsBuyLookChangeItem.OnClickBtYes", "wait 0.5");
        Assert.Equal(5000, Save.money);
        Assert.Equal(2, Boy(1).wearItemData);
        Assert.Equal(30, Save.membershipPoint);
        Assert.Equal(LookChangeState.DRESS, suit.lookChangeState);
        Assert.Equal("New outfit: Party suit", Find<PopupBuyLookChangeItem>().labelDescription.text);
        Run("back");

        // Undressing and dressing again only switch the worn item and add no points a second time.
        Run("tap LookChangeItem#2.OnClickBtUndress");
        Assert.Equal(0, Boy(1).wearItemData);
        Run("tap LookChangeItem#2.OnClickBtDress");
        Assert.Equal(2, Boy(1).wearItemData);
        Assert.Equal(30, Save.membershipPoint);

        // Item 3 costs more than the 5000 left, so the short-money prompt opens instead.
        Run("tap LookChangeItem#3.OnClickBtBuy");
        Assert.NotNull(Find<PopupLeakMoney>());
        Run("back", "tap LookChangeItem#1.OnClickBtBuy");
        Assert.NotNull(Find<PopupPremium>());
        // Item 1 first opens the premium offer. Only after it is ticked off for today does the buy
        // confirmation appear. If the outfit becomes owned in the meantime, Yes only shows a
        // toast.
        Run("tap PopupPremium.OnClickBtNView", "back", "tap LookChangeItem#1.OnClickBtBuy");
        Assert.NotNull(Find<PopupIsBuyLookChangeItem>());
        Boy(1).ChangeItemData(1);
        Assert.Contains("Toast: You already own this outfit.", Run("tap PopupIsBuyLookChangeItem.OnClickBtYes"));
    }

    [Fact]
    public void New_outfit_share_pays_once_per_boy_and_outfit()
    {
        EnterRoomNight(3, 2);
        Save.money = 5000;
        // BOY3 starts with exactly 5000, which buys item 2.
        Run("wait 1", "tap LookChangeItem#2.OnClickBtBuy", "tap PopupIsBuyLookChangeItem.OnClickBtYes", "wait 0.5");
        PopupBuyLookChangeItem result = Find<PopupBuyLookChangeItem>();
        long money = Save.money;
        string output = Run("tap PopupBuyLookChangeItem.OnClickBtShare");
        // The post names the outfit with its love and membership gains and attaches the
        // screenshot.
        Assert.Contains("Twitter post: Cyril is wearing the Party suit! (+5 love, +30 membership) https://play.google.com/store/apps/details?id=com.example.datinggame #datinggame [image screenShot]", output);
        Assert.Contains("Toast: Thanks for sharing! +300 coins", output);
        Assert.False(result.btShareObj.activeSelf);
        // The share button hides after one use, and a later tap must not pay again.
        Run("wait 5", "tap PopupBuyLookChangeItem.OnClickBtShare");
        Assert.Equal(money + 300, Save.money);
    }

    [Fact]
    public void Owned_outfits_add_their_love_to_the_total_and_their_membership_once()
    {
        // Owning items 1 and 3 adds their love of 5 and 10 to BOY4's 10, a total of 25, and their
        // membership of 20 and 50, a total of 70.
        Boy(4).happyPoint = 10;
        Boy(4).ChangeItemData(1);
        Boy(4).ChangeItemData(3);
        Assert.Equal(10 + 5 + 10, Boy(4).GetHappyAndBuffPoint());
        Assert.Equal(20 + 50, Save.membershipPoint);
        // Calling ChangeItemData for owned items again adds no membership. The last repeat of item
        // 3 takes it off and leaves nothing worn.
        Boy(4).ChangeItemData(1);
        Boy(4).ChangeItemData(3);
        Boy(4).ChangeItemData(3);
        Assert.Equal(70, Save.membershipPoint);
        Assert.Equal(0, Boy(4).wearItemData);
    }
}
