using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a fresh world with its own save file and its own copies of the local
/// servers, in English.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly GamePlayer player = new GamePlayer(null);

    protected GameTest()
    {
        Directory.CreateDirectory(folder);
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(folder, "save.json"));
        foreach (string server in new[] { "CouponServer", "TimeEventServer" })
        {
            string copy = Path.Combine(folder, server);
            Directory.CreateDirectory(copy);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, server)))
                File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
            Environment.SetEnvironmentVariable(server == "CouponServer" ? "URL_COUPON" : "URL_TIMEEVENT", new Uri(copy + "/").AbsoluteUri);
        }
        UnityEngine.Random.InitState(7);
        player.Boot();
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected string Run(params string[] commands)
    {
        return string.Concat(commands.Select(player.Run));
    }

    protected static SaveData Save { get { return Singleton<SaveData>.Instance; } }

    protected static CharacterType Boy(int n)
    {
        return Save.characterdata[(CharacterList)n];
    }

    protected static string CurrentScene { get { return BCSceneManager.Instance.CurrentScene()?.name; } }

    /// <summary>Intro, title, and the permission screen when it shows: on to the main menu.</summary>
    protected void EnterMain()
    {
        Run("send DestroyObj", "tap OnClickIllust", "wait 1");
        if (CurrentScene == "Permission") Run("tap PopupApplyClicked", "wait 1");
    }

    /// <summary>The first tap of a main-menu button downloads the bundles; the buttons work after.</summary>
    protected void LoadBundles()
    {
        Run("wait 0.2");
        if (!Singleton<BaseSingleton>.Instance.bundleLoadComplete) Run("tap Main.OnClickBtSetting", "wait 3");
        Assert.True(Singleton<BaseSingleton>.Instance.bundleLoadComplete);
    }

    /// <summary>The main menu with its bundles loaded and no popup open ("not today" ticked for the coin offer).</summary>
    protected void ReadyMain()
    {
        Save.AddIsNViewToday(PopupPremiumType.COIN);
        EnterMain();
        LoadBundles();
    }

    /// <summary>A run with a boy, introduced, on the given day, and a player name.</summary>
    protected void StartRun(int boy, int day)
    {
        Save.isWatchedPrologue = true;
        Save.SetUserName(new NameType { firstName = "Mina", secondName = "Kim" }, r => { });
        Save.who = (CharacterList)boy;
        Boy(boy).isIntroduce = true;
        for (int d = 1; d < day; d++) Boy(boy).ChangeSceneData(true);
    }

    /// <summary>Continue from the main menu into the boy's night room on that day.</summary>
    protected void EnterRoomNight(int boy, int day)
    {
        StartRun(boy, day);
        Boy(boy).ChangeSceneData(false, true);
        ReadyMain();
        Run("tap Main.OnClickBtContinue", "wait 1");
        Assert.Equal("RoomNight", CurrentScene);
    }

    /// <summary>From the night room to the day's story (through the date invitation on date days).</summary>
    protected void EnterDayStory(int boy, int day)
    {
        EnterRoomNight(boy, day);
        Run("tap RoomNight.OnClickBtStory", "wait 1");
        if (CurrentScene == "RoomDate") Run("wait 1", "tap RoomDate.OnClickBtArrivalOk", "tap RoomDate.OnClickMessageBtYes", "wait 1");
        Assert.Equal("Story", CurrentScene);
    }

    /// <summary>Pushes the story of that day as the rooms do.</summary>
    protected void PushStory(int boy, int day, EndingType ending = EndingType.NONE)
    {
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Story", Singleton<BaseSingleton>.Instance.GetStorySendData((CharacterList)boy, day, ending));
        Run("wait 1");
    }

    protected string Ment { get { return Find<StoryManager>().storyboxManager.labelMent.text; } }

    /// <summary>Reads the story on to its end, answering each choice with the given one.</summary>
    protected string PlayStory(int choice = 1)
    {
        var output = new System.Text.StringBuilder();
        for (int i = 0; i < 200 && CurrentScene == "Story"; i++)
        {
            StoryManager story = Find<StoryManager>();
            StoryBoxManager box = story.storyboxManager;
            if (box.choiceObj.activeSelf)
                output.Append(Run("tap StoryBoxManager.OnClickBtChoice ChoiceLayout#" + choice));
            else if (story.arrivalAlarm.gameObject.activeSelf && story.arrivalAlarm.button.isEnabled)
                output.Append(Run("tap ArrivalAlarmManager.OnClickMessageBox"));
            else if (box.btStoryBox.isEnabled && box.gameObject.activeInHierarchy)
                output.Append(Run("tap OnClickStoryBox"));
            else
                output.Append(Run("wait 0.2"));
        }
        return output.Append(Run("wait 1")).ToString();
    }

    protected T Find<T>(int n = 1) where T : Component
    {
        return (T)player.FindComponent(typeof(T).Name + "#" + n);
    }
}
