/*
 * Drives the game from boot through the intro, title, permission prompt and Main scene, all
 * through scripted Run steps. It checks the boot-time services, the order of scenes on a first and
 * a later run, the scene-change curtain, the ad banner, the touch particles and the back key.
 * State is read through Find, CurrentScene and the static Save and singleton objects. Run's
 * returned text carries toasts and ad requests for the asserts to search.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void Boot_starts_the_services_without_an_error()
    {
        Assert.True(Day7ADLib.Instance.isInitSuccess);
        // Expects six character entries and five membership grade limits, so loading the data must
        // have filled both.
        Assert.Equal(6, Save.characterdata.Count);
        Assert.Equal(5, Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count);
        Assert.Equal("Grade: {0}", Localization.Get("text1"));
        Assert.Equal(SystemLanguage.English, Singleton<BaseSingleton>.Instance.mLang);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Intro_then_title_then_permission_on_the_first_run_and_main_after()
    {
        // Sending DestroyObj and waiting half a second must leave the title showing the English
        // title image.
        Run("send DestroyObj", "wait 0.5");
        BaseIllustManager title = Find<BaseIllustManager>();
        Assert.Equal("p00_title_2_en", title.titleImage.sprite2D.name);

        Run("tap OnClickIllust", "wait 1");
        Assert.Equal("Permission", CurrentScene);
        Assert.False(Day7AdPlugin.AndroidInterface.checkPermission());

        Run("tap PopupApplyClicked", "wait 1");
        Assert.Equal("Main", CurrentScene);
        Assert.True(Day7AdPlugin.AndroidInterface.checkPermission());

        // Restarts on the same save: permission was granted above, so the second pass goes from
        // title straight to Main with no PopupApplyClicked.
        player.Boot();
        Run("send DestroyObj", "tap OnClickIllust", "wait 1");
        Assert.Equal("Main", CurrentScene);
    }

    [Fact]
    public void Each_scene_change_plays_the_curtain_and_shows_the_banner_except_on_permission()
    {
        Animator curtain = Find<Base>().sceneChangeAni;
        GameObject banner = Singleton<BaseBannerManager>.Instance.bannerObj;
        Run("send DestroyObj", "tap OnClickIllust", "wait 1");
        // A single change must play both curtain states, and in this order.
        Assert.Equal(new[] { "SceneDisappear", "SceneAppear" }, curtain.statesPlayed);
        // The banner stays hidden while Permission is up and appears only once Main is reached.
        Assert.False(banner.activeSelf);

        Run("tap PopupApplyClicked", "wait 1");
        Assert.Equal("SceneAppear", curtain.currentState);
        Assert.True(banner.activeSelf);
    }

    [Fact]
    public void Each_tap_makes_one_touch_particle_that_goes_away()
    {
        Transform parent = Find<Base>().touchPrefabParent;
        Run("send DestroyObj");
        Assert.Equal(0, parent.childCount);
        Run("tap OnClickIllust", "wait 1");
        // The particle from the first tap is still there after one second.
        Assert.Equal(1, parent.childCount);
        Run("tap PopupApplyClicked");
        Assert.Equal(2, parent.childCount);
        Run("wait 3");
        // Both particles are gone three seconds after the second tap, so each lives longer than 1
        // and at most 3 seconds.
        Assert.Equal(0, parent.childCount);
    }

    [Fact]
    public void Back_closes_the_top_popup_then_leaves_the_scene_and_exits_on_main()
    {
        EnterMain();
        // EnterMain leaves exactly one layer open, which is what the first back closes.
        Assert.Single(Find<Main>()._activeLayers);
        Run("back");
        Assert.Empty(Find<Main>()._activeLayers);

        Save.isWatchedPrologue = true;
        LoadBundles();
        Run("tap Main.OnClickBtNew", "wait 1");
        Assert.Equal("Choice", CurrentScene);
        Run("back", "wait 1");
        Assert.Equal("Main", CurrentScene);

        // With no layer left on Main, back keeps the scene and asks for the end ad, which shows up
        // only in Run's output.
        string output = Run("back");
        Assert.Equal("Main", CurrentScene);
        Assert.Contains("end ad asked for", output);
    }

    [Fact]
    public void Main_plays_its_music_and_shows_its_title()
    {
        EnterMain();
        Assert.True(AudioController.IsPlaying("bgm_main"));
        Assert.True(AudioController.IsPlaying("bgm_mobile"));
        Assert.Equal("p00_title_2_en", Find<Main>().image.sprite2D.name);
        string shown = Run("show");
        Assert.Contains("Scene stack: Main", shown);
        Assert.Contains("Main/labelMoney", shown);
    }
}
