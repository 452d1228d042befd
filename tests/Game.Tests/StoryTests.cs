/*
 * Walks through the main story flow: the intro leading to the night room, line-by-line play,
 * choices with happy or sad points, resuming after leaving mid-file, paid choices, the bought
 * hint, skipping, and the leave warning. StoryFileTests checks which file name a boy, day, outfit
 * and ending lead to. Every test uses the GameTest helpers to set up a run and steer it with
 * scripted commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    [Fact]
    public void Intro_ends_in_the_night_room_and_a_day_plays_line_by_line_then_the_day_goes_up()
    {
        StartRun(1, 1);
        // Clearing isIntroduce with this scene data makes Continue load the intro file BOY1_0
        // instead of day 1.
        Boy(1).isIntroduce = false;
        Boy(1).ChangeSceneData(false, false, false, true);
        ReadyMain();
        Run("tap Main.OnClickBtContinue", "wait 1");
        Assert.Equal("BOY1_0", Find<StoryManager>().fileName);
        PlayStory();
        Assert.Equal("RoomNight", CurrentScene);
        Assert.True(Boy(1).isIntroduce);

        Run("tap RoomNight.OnClickBtStory", "wait 1");
        StoryManager story = Find<StoryManager>();
        Assert.Equal("BOY1_1", story.fileName);
        Assert.Equal("Day 1. The evening comes around again.", Ment);
        Assert.True(AudioController.IsPlaying("bgm_story"));
        Assert.Equal("bg_street", story.bgImg.sprite2D.name);
        // A sound not in the prefab is requested on purpose; the check only confirms that it does
        // not play.
        Singleton<BaseSingleton>.Instance.SoundPlay("se_not_in_prefab", SettingSoundType.EFFECT);
        Assert.False(AudioController.IsPlaying("se_not_in_prefab"));
        Run("tap OnClickStoryBox");
        Assert.Equal("Adrian", story.storyboxManager.labelName.text);
        Assert.Equal("You came back, Mina. I was waiting.", Ment);
        PlayStory();
        Assert.Equal("Choice", CurrentScene);
        // Finishing the day-1 file moves the day from 1 to 2 and records BOY1_1 as met.
        Assert.Equal(2, Boy(1).GetSceneData().day);
        Assert.True(Boy(1).IsMetDay("BOY1_1"));
    }

    [Fact]
    public void Choices_add_happy_or_sad_points_with_their_animation()
    {
        EnterDayStory(2, 9);
        Run("tap OnClickStoryBox");
        // The first tap shows a plain line with no choices; the three choices appear only on the
        // second tap.
        Assert.False(Find<StoryManager>().storyboxManager.choiceObj.activeSelf);
        Run("tap OnClickStoryBox");
        Assert.Equal(new[] { "Talk until late.", "I just want to sleep.", "Listen to music." }, Enumerable.Range(1, 3).Select(i => Find<ChoiceLayout>(i).LabelChoice.text));
        Run("tap StoryBoxManager.OnClickBtChoice ChoiceLayout#1");
        // Choice 1 adds 5 happy points and shows +5 with the heart sprite. Choice 2 on the next
        // day adds 5 sad points with the sad heart.
        Assert.Equal(5, Boy(2).happyPoint);
        PointManager point = Find<PointManager>();
        Assert.Equal("+5", point.labelValue.text);
        Assert.Equal("p10_2_heart", point.image.spriteName);
        Assert.Equal("Good night, Mina Kim.", Ment);

        PlayStory();
        Run("tap Select_Phone.OnClickBtLogin", "tap IconSelect#2.OnClickIcon", "tap PopupSelect.OnClickSelect", "wait 1");
        Run("tap RoomNight.OnClickBtStory", "wait 1", "tap OnClickStoryBox", "tap OnClickStoryBox", "tap StoryBoxManager.OnClickBtChoice ChoiceLayout#2");
        Assert.Equal(5, Boy(2).sadPoint);
        Assert.Equal("p10_2_heart_sad", Find<PointManager>().image.spriteName);
    }

    [Fact]
    public void Leaving_mid_file_and_coming_back_resumes_at_the_stored_line()
    {
        EnterDayStory(3, 5);
        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "tap StoryBoxManager.OnClickBtChoice ChoiceLayout#3");
        // The story is left after choice 3 has been made. The day stays at 5 and the 2 happy
        // points are kept, so re-entering resumes at the stored line.
        Run("back", "tap PopupWarn.OnClickBtYes", "wait 1");
        Assert.Equal("RoomNight", CurrentScene);
        Assert.Equal(5, Boy(3).GetSceneData().day);
        Run("tap RoomNight.OnClickBtStory", "wait 1");
        Assert.Equal("The lights go out one by one.", Ment);
        Assert.Equal(2, Boy(3).happyPoint);
    }

    [Fact]
    public void Paid_choice_costs_once_then_its_yes_file_is_free()
    {
        EnterDayStory(1, 4);
        // 500 coins is below the 1000 price, so the tap opens PopupLeakMoney and nothing is paid.
        Save.money = 500;
        Run("tap OnClickStoryBox", "tap OnClickStoryBox");
        Choice1Layout paid = Find<Choice1Layout>();
        Assert.True(paid.ChargeChoiceObj.activeSelf);
        Assert.Equal("1000", paid.labelPrice.text);
        Run("tap StoryBoxManager.OnClickBtChoice Choice1Layout");
        Assert.NotNull(Find<PopupLeakMoney>());
        Run("back");

        Save.money = 3000;
        Run("tap StoryBoxManager.OnClickBtChoice Choice1Layout", "wait 0.5");
        // At 3000 coins the choice leaves 2000 and adds 10 membership points. The YES file is
        // marked as a charged file and plays a single background fade.
        Assert.Equal(2000, Save.money);
        Assert.Equal(10, Save.membershipPoint);
        Assert.Equal("BOY1_4YES", Find<StoryManager>().fileName);
        Assert.True(Find<StoryManager>().isChargeFile);
        Run("tap OnClickStoryBox", "wait 0.5");
        Assert.Single(Find<StoryManager>().bgFIOAni.played);
        PlayStory();
        Assert.True(Boy(1).IsHasCutData(CutSaveType.DATE1));

        // The scene data is cleared and the run restarted at day 4. Because DATE1 is already
        // saved, the charge marker is hidden and the YES file opens with the balance still 2000.
        Boy(1).DeleteSceneData();
        StartRun(1, 4);
        Boy(1).ChangeSceneData(false, true);
        Run("back", "wait 1", "tap Main.OnClickBtContinue", "wait 1", "tap RoomNight.OnClickBtStory", "wait 1");
        Run("wait 1", "tap RoomDate.OnClickBtArrivalOk", "tap RoomDate.OnClickMessageBtYes", "wait 1", "tap OnClickStoryBox", "tap OnClickStoryBox");
        Assert.False(Find<Choice1Layout>().ChargeChoiceObj.activeSelf);
        Run("tap StoryBoxManager.OnClickBtChoice Choice1Layout", "wait 0.5");
        Assert.Equal("BOY1_4YES", Find<StoryManager>().fileName);
        Assert.Equal(2000, Save.money);
    }

    [Fact]
    public void Hint_is_bought_once_then_marks_the_best_and_the_sad_choices()
    {
        EnterDayStory(2, 5);
        Save.money = 1000;
        // The hint costs 3000, so with 1000 coins the buy opens PopupLeakMoney and the hint stays
        // unbought.
        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "tap StoryBoxManager.OnClickBtHint");
        PopupIsBuyNote note = Find<PopupIsBuyNote>();
        Assert.Equal("3000", note.labelPrice.text);
        Assert.Equal("Buy Bastian's answer sheet? It marks the best choices from now on.", note.labelDescription.text);
        Run("tap PopupIsBuyNote.OnClickBtBuy");
        Assert.NotNull(Find<PopupLeakMoney>());
        Assert.False(Boy(2).isBuyHint);

        Save.money = 5000;
        Run("back", "tap StoryBoxManager.OnClickBtHint", "tap PopupIsBuyNote.OnClickBtBuy");
        // Buying at 5000 leaves 2000. From then on choice 1 gets the hint sprite, choice 3 the
        // plain one, and choice 2 the sad marker.
        Assert.True(Boy(2).isBuyHint);
        Assert.Equal(2000, Save.money);
        Assert.Equal("p10_btn_a_hint", Find<ChoiceLayout>(1).BtChoice.normalSprite);
        Assert.Equal("p10_btn_a", Find<ChoiceLayout>(3).BtChoice.normalSprite);
        Assert.True(Find<ChoiceLayout>(2).sadPointObj.activeSelf);

        Run("tap StoryBoxManager.OnClickBtHint");
        // Once the hint is bought, tapping the button again opens no buy popup, so Find throws and
        // no money is taken.
        Assert.Throws<GamePlayer.PlayerException>(() => Find<PopupIsBuyNote>());
        Assert.Equal(2000, Save.money);
    }

    [Fact]
    public void Skip_runs_ahead_on_a_file_already_seen_and_the_prologue_asks_first()
    {
        EnterDayStory(4, 3);
        // The skip button is hidden on a file not yet seen. After the day is recorded as met and
        // the story is re-entered, it shows and jumps ahead.
        Assert.False(Find<StoryManager>().storyboxManager.btSkip.activeSelf);
        Boy(4).AddListMetDay("BOY4_3", CharacterList.BOY4, 3, StoryType.COMMON);
        Run("back", "tap PopupWarn.OnClickBtYes", "wait 1", "tap RoomNight.OnClickBtStory", "wait 1");
        Assert.True(Find<StoryManager>().storyboxManager.btSkip.activeSelf);
        Run("tap StoryBoxManager.OnClickBtSkip", "wait 0.5");
        Assert.Equal("What should we do tonight?", Ment);

        // Starting a new game opens the prologue, where skip asks for confirmation before jumping
        // ahead.
        Run("back", "tap PopupWarn.OnClickBtYes", "wait 1", "back", "wait 1", "tap Main.OnClickBtNew", "tap PopupWarn.OnClickBtYes", "wait 1");
        Assert.Equal(StoryType.PROLOGUE, Find<StoryManager>().storyType);
        Run("tap StoryBoxManager.OnClickBtSkip");
        Assert.Equal("Skip the prologue?", Find<PopupWarn>().labelDescription.text);
        Assert.Equal("You have seen it before.", Find<PopupWarn>().labelTip.text);
        Run("tap PopupWarn.OnClickBtYes", "wait 0.5");
        Assert.Equal("I decide to give it a try.", Ment);
    }

    [Fact]
    public void Leaving_a_story_asks_with_the_tip_for_its_state()
    {
        EnterDayStory(5, 7);
        Run("tap TopbarManager.OnClickBtBack");
        Assert.Equal("Leave the story?", Find<PopupWarn>().labelDescription.text);
        // Before any choice the tip says the day restarts. After a choice it says the day will go
        // on from there, and confirming returns to RoomNight.
        Assert.Equal("Day 7 will start from the beginning next time.", Find<PopupWarn>().labelTip.text);
        Run("tap PopupWarn.OnClickBtNo", "wait 1");
        Assert.Equal("Story", CurrentScene);

        Run("tap OnClickStoryBox", "tap OnClickStoryBox", "tap StoryBoxManager.OnClickBtChoice ChoiceLayout#1", "back");
        Assert.Equal("Day 7 will go on from here next time.", Find<PopupWarn>().labelTip.text);
        Run("tap PopupWarn.OnClickBtYes", "wait 1");
        Assert.Equal("RoomNight", CurrentScene);
    }
}

public class StoryFileTests : GameTest
{
    /// <summary>
    /// Pushes boy 3 at the given day and ending, reads the file name and backs out, so that calls
    /// can be chained.
    /// </summary>
    string FileOfDay(int day, EndingType ending = EndingType.NONE)
    {
        PushStory(3, day, ending);
        string file = Find<StoryManager>().fileName;
        Run("back", "tap PopupWarn.OnClickBtYes", "wait 1");
        return file;
    }

    [Fact]
    public void Each_day_loads_its_file_by_type_outfit_and_ending()
    {
        StartRun(3, 2);
        ReadyMain();
        Assert.Equal("BOY3_5", FileOfDay(5));
        // Without items, day 6 gives the NO file and day 11 the plain file. After items 1 and 2
        // are added, they give 6YES and 11YES.
        Assert.Equal("BOY3_6NO", FileOfDay(6));
        Assert.Equal("BOY3_11", FileOfDay(11));
        Boy(3).ChangeItemData(1);
        Boy(3).ChangeItemData(2);
        Assert.Equal("BOY3_6YES", FileOfDay(6));
        Assert.Equal("BOY3_11YES", FileOfDay(11));
        Assert.Equal("BOY3_15HAPPY", FileOfDay(15, EndingType.HAPPY));
        Boy(3).isIntroduce = false;
        // With isIntroduce cleared, day 1 loads the intro file BOY3_0.
        Assert.Equal("BOY3_0", FileOfDay(1));
    }
}
