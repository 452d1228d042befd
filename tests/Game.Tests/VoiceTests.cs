/*
 * Opens the Voice screen by going to sleep from the night room and checks how voice items are
 * listed, played with subtitles, paused and resumed, bought, and previewed after a rewarded video.
 */
using UnityEngine;
using Xunit;

public class VoiceTests : GameTest
{
    void EnterVoice(int boy)
    {
        // Going to sleep from RoomNight on day 3 is what opens the Voice scene.
        EnterRoomNight(boy, 3);
        Run("tap RoomNight.OnClickBtSleep", "wait 1");
        Assert.Equal("Voice", CurrentScene);
    }

    [Fact]
    public void Voices_play_with_subtitles_pause_and_resume_and_a_locked_one_is_bought()
    {
        EnterVoice(2);
        ItemData book1 = Find<ItemData>(1);
        Assert.Equal("Bedtime story 1", book1.itme_None.labelTitle.text);
        Assert.Equal("(1:35)", book1.itme_None.labelPlayTime.text);
        Assert.Equal(ItemState.BLOCK, Find<ItemData>(2).itemState);
        Assert.Equal(ItemState.NONE, Find<ItemData>(4).itemState);

        // The subtitle is checked 12 seconds in. Pausing and then waiting 10 more seconds leaves
        // currentTime at 12 when play resumes.
        Run("tap ItemData#1.OnClickBtPlay", "wait 12");
        Assert.True(AudioController.IsPlaying("BOY2_BOOK_1"));
        UILabel subtitle = Find<DV_VoiceSubTitle>().labelSubTitle;
        Assert.Equal("Breathe slowly with me.", subtitle.text);
        Run("tap ItemData#1.OnClickBtPlay");
        Assert.False(AudioController.IsPlaying("BOY2_BOOK_1"));
        Run("wait 10", "tap ItemData#1.OnClickBtPlay");
        Assert.Equal(12f, book1.currentTime, 0);

        Save.money = 1000;
        Run("tap ItemData#2.OnClickBtBuy");
        Assert.NotNull(Find<PopupLeakMoney>());
        // 2000 coins leave 500 after buying item 2, so it costs 1500; 1000 coins are not enough.
        // The purchase adds 5 membership points and unlocks the item.
        Save.money = 2000;
        Run("back", "tap ItemData#2.OnClickBtBuy");
        Assert.Equal("Bedtime story 2", Find<PopupIsBuyAudioItem>().labelItemName.text);
        Run("tap PopupIsBuyAudioItem.OnClickBtYes");
        Assert.Equal(500, Save.money);
        Assert.Equal(5, Save.membershipPoint);
        Assert.Equal(ItemState.NONE, Find<ItemData>(2).itemState);
        Run("back", "wait 1");
        Assert.Equal("RoomNight", CurrentScene);
    }

    [Fact]
    public void Preview_of_a_locked_voice_plays_it_23_seconds_after_a_video()
    {
        EnterVoice(3);
        Run("tap ItemData#6.OnClickBtPreview");
        Assert.Equal("Lullaby 3", Find<PopupIsWatchVideo>().labelDescription.text);
        string output = Run("tap PopupIsWatchVideo.OnClickBtYes", "wait 1");
        Assert.Contains("Rewarded video: shown to the end", output);
        Assert.Contains("Toast: Preview: 23 seconds.", output);
        Assert.True(AudioController.IsPlaying("BOY3_SONG_3"));
        Assert.False(Find<ItemData>(6).BtPreview.isEnabled);
        // The preview stops after 23 seconds and the preview button works again, but the item
        // stays BLOCK.
        Run("wait 23");
        Assert.False(AudioController.IsPlaying("BOY3_SONG_3"));
        Assert.True(Find<ItemData>(6).BtPreview.isEnabled);
        Assert.Equal(ItemState.BLOCK, Find<ItemData>(6).itemState);
    }
}
