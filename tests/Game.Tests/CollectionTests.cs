/*
 * Checks the collection scene: each boy's profile, pictures and ending buttons follow his saved
 * cuts and endings, and the fifth tab stays locked until enough membership points. Open pictures
 * show full screen while locked ones explain how to unlock them. A saved ending replays and
 * returns to Collection without changing the points. The save is edited through Boy(n) before
 * entering, and the scene reads it when it opens.
 */
using UnityEngine;
using Xunit;

public class CollectionTests : GameTest
{
    void EnterCollection()
    {
        ReadyMain();
        Run("tap Main.OnClickBtCollection", "wait 1");
        Assert.Equal("Collection", CurrentScene);
    }

    [Fact]
    public void Collection_shows_each_boys_profile_pictures_and_endings_and_locks_the_fifth()
    {
        // A saved DATE1 cut opens the first picture; the second keeps its _lock sprite.
        Boy(1).AddCutSaveData(CutSaveType.DATE1);
        Boy(1).AddEndingSaveData(EndingType.NORMAL);
        EnterCollection();
        collectionViewLayout view = Find<collectionViewLayout>();
        Assert.Equal("[5585BFFF]Name[-]  [374E82FF]Adrian[-]", view.labelName.text);
        Assert.Contains("Barista", view.labelWork.text);
        Assert.Equal("#kind #night #adrian", view.labelHashTag.text);
        Assert.Equal("p25_ep_datemini_1", view.btCollectionImageLayouts[0].button.normalSprite2D.name);
        Assert.False(view.btCollectionImageLayouts[0].lockObj.activeSelf);
        Assert.Equal("p25_ep_datemini_2_lock", view.btCollectionImageLayouts[1].button.normalSprite2D.name);
        // Only saved endings are enabled: NORMAL at index 0 is, the ending at index 2 is not.
        Assert.True(view.btEndingStoryLayouts[0].button.isEnabled);
        Assert.False(view.btEndingStoryLayouts[2].button.isEnabled);
        Run("tap collectionViewLayout.OnClickBtAudio");
        Assert.True(AudioController.IsPlaying("BOY1_INTRODUCE"));

        Run("tap Collection.OnClickTab collectionTabLayout#2");
        Assert.Contains("Bastian", view.labelName.text);
        Assert.Equal("img_c_02", view.spriteIcon.sprite2D.name);
        Assert.False(view.btEndingStoryLayouts[0].button.isEnabled);

        // The fifth tab refuses the tap and the view keeps showing Bastian.
        Assert.Contains("does not take taps", Run("tap Collection.OnClickTab collectionTabLayout#5"));
        Assert.Contains("Bastian", view.labelName.text);
        // After raising the points to 700, the scene must be re-entered before tab 5 shows Elliot.
        Save.membershipPoint = 700;
        Run("back", "back", "wait 1", "tap Main.OnClickBtCollection", "wait 1", "tap Collection.OnClickTab collectionTabLayout#5");
        Assert.Contains("Elliot", Find<collectionViewLayout>().labelName.text);
    }

    [Fact]
    public void An_open_picture_shows_full_screen_and_a_locked_one_tells_how_to_get_it()
    {
        Boy(1).AddCutSaveData(CutSaveType.SLEEP);
        EnterCollection();
        // Picture #5 is the SLEEP cut saved above, so it opens as sleep_full_1.
        Run("tap collectionViewLayout.OnClickBtImage BtCollectionImageLayout#5");
        PopupIllust illust = Find<PopupIllust>();
        Assert.Equal("sleep_full_1", illust.image.sprite2D.name);
        Assert.True(illust.twinkleObj.activeSelf);
        Run("tap PopupIllust.OnClickImage");
        // Tapping the full-screen picture closes its popup.
        Assert.Throws<GamePlayer.PlayerException>(() => Find<PopupIllust>());
        Assert.Contains("Toast: Dress up for the special date with Adrian to unlock Adrian's picture.", Run("tap collectionViewLayout.OnClickBtImage BtCollectionImageLayout#3"));
    }

    [Fact]
    public void A_saved_ending_replays_from_the_start_and_comes_back_without_paying_again()
    {
        Boy(1).AddEndingSaveData(EndingType.NORMAL);
        Boy(1).AddIsWatchEnding("NORMAL");
        EnterCollection();
        // Kept so the end can check that a replay does not change the points.
        long points = Save.membershipPoint;
        Run("tap collectionViewLayout.OnClickBtEndingStory BtEndingLayout#1", "wait 1");
        Assert.Equal("BOY1_15NORMAL", Find<StoryManager>().fileName);
        Assert.Equal("Our nights come to an end.", Ment);
        // The ending was marked watched, so the skip button is shown.
        Assert.True(Find<StoryManager>().storyboxManager.btSkip.activeSelf);
        Run("tap OnClickStoryBox", "wait 1");
        // The share button on the date cut stays hidden during a replay.
        Assert.False(Find<StoryManager>().datecutObj.GetComponent<DatecutManager>().btShareObj.activeSelf);
        PlayStory();
        Assert.Equal("Collection", CurrentScene);
        Assert.Equal(points, Save.membershipPoint);
    }
}
