/*
 * Drives the Skinship screen with scripted taps, waits and backs through the GameTest helpers. The
 * tests check which touch spots a boy's finished days unlock, what a tap on an open or a locked
 * spot shows, the idle hint timer, and how voice playback dims the background music. The first
 * test plays the day-1 story to its end before opening the screen, because the unlocked spots are
 * built from days already met.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkinshipTests : GameTest
{
    [Fact]
    public void Spots_open_by_day_and_a_tap_shows_a_reaction_then_back_twice_leaves()
    {
        EnterRoomNight(1, 1);
        Run("tap RoomNight.OnClickBtStory", "wait 1");
        // Playing day 1 through is what records the day as met; without it the spot list read
        // below would differ.
        PlayStory();
        Run("tap Select_Phone.OnClickBtLogin", "tap IconSelect#1.OnClickIcon", "tap PopupSelect.OnClickSelect", "wait 1", "tap RoomNight.OnClickSkinship", "wait 1");
        Assert.Equal("Skinship", CurrentScene);
        Skinship skinship = Find<Skinship>();
        // After day 1 only spots 1 and 7 are open; the list is sorted first so the check ignores
        // its order.
        Assert.Equal(new[] { 1, 7 }, skinship.listSkinship.OrderBy(t => t));
        Assert.False(Find<BtSkinshipLayout>(1).LockObj.activeSelf);
        Assert.True(Find<BtSkinshipLayout>(2).LockObj.activeSelf);
        Assert.Equal("p12_btn_kiss_lock", Find<BtBirdkissLayout>().btBirdKiss.normalSprite);

        // A locked spot leaves the select view closed, while the locked kiss button opens its own
        // description panel instead.
        Run("tap BtSkinshipLayout#2.OnClickBtSkinship");
        Assert.False(skinship.SelectObj.activeSelf);
        Run("tap BtBirdkissLayout.OnClickBtSkinship");
        Assert.True(Find<BtBirdkissLayout>().BirdKissDescriptionObj.activeSelf);

        Run("tap BtSkinshipLayout#7.OnClickBtSkinship");
        Assert.True(skinship.SelectObj.activeSelf);
        Assert.Equal("Skinship_Select", skinship.SkinshipAni.currentState);
        Assert.Equal("You touch his hand.", skinship.labelAction.text);
        // The dialogue stays hidden right after the tap and appears only after the two-second
        // wait, showing the line of the entry that was picked.
        Assert.False(skinship.dialogueObj.activeSelf);
        Run("wait 2");
        Assert.True(skinship.dialogueObj.activeSelf);
        Assert.Equal(skinship.currentSkinshipData.ment, skinship.labelMent.text);
        // The reaction for spot 7 is expected to come from entries 12, 13 or 14 of the data list.
        Assert.Contains(skinship.listSkinshipData.IndexOf(skinship.currentSkinshipData), new[] { 12, 13, 14 });
        // The voice button is tapped twice, and the voice is still expected to be playing with BGM
        // held at 0.3.
        Run("tap Skinship.OnClickBtVoice", "tap Skinship.OnClickBtVoice");
        Assert.True(AudioController.IsPlaying(skinship.currentSkinshipData.voiceFileName));
        Assert.Equal(0.3f, AudioController.GetCategory("BGM").Volume);

        // The first back only closes the reaction: BGM returns to 1, the voice stops and the
        // animation goes to Skinship_NSelect. The second back leaves to RoomNight.
        Run("back");
        Assert.Equal(1f, AudioController.GetCategory("BGM").Volume);
        Assert.Equal("Skinship_NSelect", skinship.SkinshipAni.currentState);
        Assert.False(AudioController.IsPlaying(skinship.currentSkinshipData.voiceFileName));
        Run("back", "wait 1");
        Assert.Equal("RoomNight", CurrentScene);
    }

    [Fact]
    public void The_idle_hint_shows_every_15_seconds()
    {
        EnterRoomNight(2, 3);
        Run("tap RoomNight.OnClickSkinship", "wait 1");
        GameObject hint = Find<Skinship>().popupManager.popupSkinshipDescriptionObj;
        Assert.Contains("Trying to Invoke method: BtBirdkissLayout.OnClickBtLockBirdKiss couldn't be called.", Run("wait 2.5"));
        Assert.True(hint.activeSelf);
        Run("send PopupSkinshipDescription.InActiveObj");
        Assert.False(hint.activeSelf);
        // Once dismissed, the hint comes back only after the full 15-second idle wait.
        Run("wait 15");
        Assert.True(hint.activeSelf);
    }

    [Fact]
    public void Finished_days_unlock_their_spots_and_each_spot_reacts_from_its_block()
    {
        CharacterType boy = Boy(3);
        boy.AddListMetDay(1, StoryType.INTRODUCE, EndingType.NONE, "BOY3_0", CharacterList.BOY3, true, false);
        // The introduction day alone unlocks no spot.
        Assert.Empty(boy.GetListSkinshipData());
        int[] days = { 1, 4, 6, 8, 10, 11, 13, 15 };
        foreach (int day in days)
            boy.AddListMetDay(day, StoryType.COMMON, EndingType.NONE, "BOY3_" + day, CharacterList.BOY3, false, false);
        // With the eight common days recorded, nine spots are returned in exactly this order.
        Assert.Equal(new[] { 1, 7, 4, 6, 5, 3, 2, 8, 9 }, boy.GetListSkinshipData());

        StartRun(3, 15);
        Boy(3).ChangeSceneData(false, true);
        ReadyMain();
        Run("tap Main.OnClickBtContinue", "wait 1", "tap RoomNight.OnClickSkinship", "wait 1");
        Skinship skinship = Find<Skinship>();
        var blocks = new[] { (1, "You pat his head."), (2, "You lean on his shoulder."), (8, "You hug him."), (9, "You steal a little kiss.") };
        foreach (var (n, action) in blocks)
        {
            // Spot 9 has no BtSkinshipLayout and is reached through the kiss button. Each tap is
            // followed by back so that the next tap starts from the closed view.
            Run(n == 9 ? "tap BtBirdkissLayout.OnClickBtSkinship" : "tap BtSkinshipLayout#" + n + ".OnClickBtSkinship");
            Assert.Equal(action, skinship.labelAction.text);
            Run("back");
        }
    }
}
