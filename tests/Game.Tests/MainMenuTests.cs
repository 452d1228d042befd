/*
 * Drives the main menu through scripted taps, waits and back presses, then checks the scene, the
 * saved state and the popups it lands on. Every test starts with EnterMain and LoadBundles, and
 * several call player.Boot between checks. That shows whether a choice survives a restart or only
 * lives in the running scene. Saved fields are often set before EnterMain, so the menu reads them
 * on entry as a player's existing progress.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void New_game_plays_the_prologue_first_then_goes_to_choice()
    {
        EnterMain();
        LoadBundles();
        // After one second of waiting, a fresh save must have left Main for the Story scene.
        Run("tap Main.OnClickBtNew", "wait 1");
        Assert.Equal("Story", CurrentScene);
        Assert.Equal(StoryType.PROLOGUE, Find<StoryManager>().storyType);
        // Five taps on the story box finish the prologue, and the wait lets the scene change to
        // Choice complete.
        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "tap OnClickStoryBox", "tap OnClickStoryBox", "tap OnClickStoryBox", "wait 1");
        Assert.True(Save.isWatchedPrologue);
        Assert.Equal("Choice", CurrentScene);

        // Once isWatchedPrologue is set, a second new game skips the prologue and goes straight to
        // Choice.
        Run("back", "wait 1", "tap Main.OnClickBtNew", "wait 1");
        Assert.Equal("Choice", CurrentScene);
    }

    [Fact]
    public void New_game_with_a_character_in_progress_asks_first_and_yes_clears_it()
    {
        // This arranges a save that is past the prologue with BOY2 chosen, introduced and partway
        // through his scenes, so the new-game button has progress to warn about.
        Save.isWatchedPrologue = true;
        Save.who = CharacterList.BOY2;
        Boy(2).isIntroduce = true;
        Boy(2).ChangeSceneData(true, true);
        EnterMain();
        LoadBundles();

        Run("tap Main.OnClickBtNew");
        Assert.Equal("You are in the middle of Bastian's story. Start a new game and lose that progress?", Find<PopupWarn>().labelDescription.text);
        // No must leave both the scene and Save.who untouched.
        Run("tap PopupWarn.OnClickBtNo", "wait 1");
        Assert.Equal("Main", CurrentScene);
        Assert.Equal(CharacterList.BOY2, Save.who);

        // Yes resets the chosen character to ME, puts the boy back at day 1 and clears his
        // introduction before the story opens.
        Run("tap Main.OnClickBtNew", "tap PopupWarn.OnClickBtYes", "wait 1");
        Assert.Equal(CharacterList.ME, Save.who);
        Assert.Equal(1, Boy(2).GetSceneData().day);
        Assert.False(Boy(2).isIntroduce);
        Assert.Equal("Story", CurrentScene);
    }

    [Fact]
    public void Continue_goes_where_the_saved_progress_says_also_after_a_restart()
    {
        EnterMain();
        LoadBundles();
        // On an empty save, continue only shows a toast and stays on Main.
        Assert.Contains("Toast: There is no game to continue.", Run("tap Main.OnClickBtContinue"));
        Assert.Equal("Main", CurrentScene);

        Save.who = CharacterList.BOY1;
        Boy(1).isIntroduce = true;
        // The single call with true as its first argument moves the boy to day 2, and the next
        // call marks him as waiting in the night room.
        Boy(1).ChangeSceneData(true);
        Boy(1).ChangeSceneData(false, true);
        Run("tap Main.OnClickBtContinue", "wait 1");
        Assert.Equal("RoomNight", CurrentScene);

        // After a reboot, continue must still reach RoomNight, so this progress comes from the
        // saved data and not from the scene that was running.
        player.Boot();
        EnterMain();
        LoadBundles();
        Run("tap Main.OnClickBtContinue", "wait 1");
        Assert.Equal("RoomNight", CurrentScene);

        // A second call with true leaves day 3, and the fourth flag sends continue into a Story
        // scene for that day.
        Boy(1).ChangeSceneData(true);
        Boy(1).ChangeSceneData(false, false, false, true);
        Run("back", "wait 1", "tap Main.OnClickBtContinue", "wait 1");
        Assert.Equal("Story", CurrentScene);
        Assert.Equal(3, Find<Story>().day);
    }

    [Fact]
    public void Settings_show_the_guest_and_a_moved_volume_is_kept_after_a_restart()
    {
        EnterMain();
        LoadBundles();
        Run("tap Main.OnClickBtSetting");
        Assert.Equal("GUEST", Find<PopupSetting>().LabelName.text);
        // PopupSettingSliderLayout#1 is the BGM slider, and moving it changes that category's
        // volume at once.
        Run("set PopupSettingSliderLayout#1.slider 0.25");
        Assert.Equal(0.25f, AudioController.GetCategory("BGM").Volume);

        // The 0.25 must be applied to the audio at boot, before the settings popup is opened
        // again, and the slider must then show the same value.
        player.Boot();
        EnterMain();
        LoadBundles();
        Assert.Equal(0.25f, AudioController.GetCategory("BGM").Volume);
        Run("tap Main.OnClickBtSetting");
        Assert.Equal(0.25f, Find<PopupSettingSliderLayout>().slider.value);
        Assert.Equal(0.25f, AudioController.GetCategory("BGM").Volume);
    }

    [Fact]
    public void Change_name_from_the_settings_checks_both_parts()
    {
        Save.SetUserName(new NameType { firstName = "Mina", secondName = "Kim" }, r => { });
        EnterMain();
        LoadBundles();
        Run("tap Main.OnClickBtSetting", "tap PopupSetting.OnClickBtChangeName");
        // The first name is empty and the second is filled, so the check must look at each part
        // separately.
        Run("set PopupChangeName.Input_FirstName \"\"", "set PopupChangeName.Input_SecondName Park");
        Assert.Contains("Toast: Please enter both names.", Run("tap PopupChangeName.OnClickBtOk"));
        // Fourteen characters are rejected as too long, while four pass.
        Run("set PopupChangeName.Input_FirstName Alexandrinaaaa");
        Assert.Contains("Toast: That name is too long.", Run("tap PopupChangeName.OnClickBtOk"));
        Run("set PopupChangeName.Input_FirstName Sora", "tap PopupChangeName.OnClickBtOk");
        Assert.Equal("Sora Park", Save.GetUserName().GetFullName());
        Assert.Equal("Sora Park", Find<PopupSetting>().LabelName.text);
        // The card number label must match the code string saved with the name.
        Assert.Equal(Save.GetUserName().GetCodeString(), Find<PopupSetting>().LabelNumber.text);
    }

    [Fact]
    public void Attendance_pays_once_on_a_new_day()
    {
        // With attendTime set to yesterday, today counts as a new attendance day. Marking the coin
        // offer as not to be viewed today keeps it from covering the attendance popup.
        Save.attendTime = DateTime.Now.AddDays(-1);
        Save.AddIsNViewToday(PopupPremiumType.COIN);
        EnterMain();
        Run("wait 1");
        long money = Save.money;
        Assert.Contains("Toast: Daily attendance: +300 coins", Run("tap PopupAttendManager.OnClickBtOk"));
        Assert.Equal(money + 300, Save.money);
        // Paying once sets today's attendance, so after a reboot the popup must not open again and
        // the money must not change.
        Assert.False(Save.isFirstAttendToday());

        player.Boot();
        EnterMain();
        Run("wait 2");
        Assert.DoesNotContain("PopupAttendManager", Run("show"));
        Assert.Equal(money + 300, Save.money);
    }
}
