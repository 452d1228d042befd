/*
 * Covers the asset bundle download gate and loading the bundles on later starts, a failed
 * download, the download popup's voice buttons, the event reward, and coupon codes. The coin
 * button is the entry point that triggers the download. A later boot must load from what is
 * already downloaded, without asking again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
    [Fact]
    public void Bundle_gate_downloads_once_then_loads_on_later_starts()
    {
        EnterMain();
        Run("tap Main.OnClickBtCoin");
        PopupResourceDownload download = Find<PopupResourceDownload>();
        var ments = new List<string> { download.labelMent.text };
        // The label is sampled for twenty frames, and each new text is kept in order, so the list
        // shows the sequence of download steps.
        for (int i = 0; i < 20; i++)
        {
            player.RunFrames(1);
            if (!ments.Contains(download.labelMent.text)) ments.Add(download.labelMent.text);
        }
        Assert.Equal(new[] { "Downloading backgrounds", "Downloading music", "Downloading books", "Downloading songs",
            "Downloading voices", "Downloading pictures", "Downloading outfits", "Downloading share images" }, ments);
        Run("wait 1.5");
        // A finished download records version 2 and destroys the popup. After that, the coin
        // button opens the shop.
        Assert.Equal(2, Save.resourceDownloadVersion);
        Assert.True(download == null);
        Run("tap Main.OnClickBtCoin");
        Assert.NotNull(Find<PopupCharge>());

        player.Boot();
        EnterMain();
        Run("wait 0.5");
        Assert.True(Singleton<BaseSingleton>.Instance.bundleLoadComplete);
        Assert.DoesNotContain("PopupResourceDownload", Run("show"));
    }

    [Fact]
    public void A_missing_bundle_closes_the_download_and_keeps_the_buttons_shut()
    {
        // A copy of the bundle folder without the song bundle is served through URL_ASSETBUNDLE as
        // a file URI. The trailing slash lets file names be appended.
        string server = Path.Combine(folder, "bundles");
        Directory.CreateDirectory(server);
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "AssetBundleServer")))
            if (!file.EndsWith("SONG.assetBundle")) File.Copy(file, Path.Combine(server, Path.GetFileName(file)));
        Environment.SetEnvironmentVariable("URL_ASSETBUNDLE", new Uri(server + "/").AbsoluteUri);
        try
        {
            player.Boot();
            EnterMain();
            Assert.Contains("Bundle download failed", Run("tap Main.OnClickBtCoin", "wait 2"));
            // A failure leaves the version at 0 and bundles unloaded, and it closes the popup.
            Assert.Equal(0, Save.resourceDownloadVersion);
            Assert.False(Singleton<BaseSingleton>.Instance.bundleLoadComplete);
            Assert.DoesNotContain("PopupResourceDownload", Run("show"));
        }
        finally
        {
            // Clearing the variable in finally puts later tests back on the default bundle source
            // even if an assertion fails.
            Environment.SetEnvironmentVariable("URL_ASSETBUNDLE", null);
        }
    }

    [Fact]
    public void Download_popup_voice_buttons_play_and_stop_their_boy()
    {
        EnterMain();
        // The second button plays one BOY2 resource voice, and tapping it again stops it.
        Run("tap Main.OnClickBtCoin", "tap DownBtLayout#2.OnClickButton");
        List<AudioObject> voices = AudioController.GetPlayingAudioObjectsInCategory("VOICE");
        Assert.Single(voices);
        Assert.StartsWith("BOY2_RESOURCE_", voices[0].audioID);
        Run("tap DownBtLayout#2.OnClickButton");
        Assert.Empty(AudioController.GetPlayingAudioObjectsInCategory("VOICE"));
    }

    [Fact]
    public void An_open_growth_event_pays_once()
    {
        // The event reward of 500 must be kept through a reboot, and a second entry must not add
        // to it.
        Assert.Contains("Toast: Event reward: +500 coins", Run("send DestroyObj", "tap OnClickIllust", "wait 1", "tap PopupApplyClicked", "wait 1"));
        Assert.Equal(500, Save.money);

        player.Boot();
        EnterMain();
        Assert.Equal(500, Save.money);
    }

    [Fact]
    public void Coupon_codes_pay_their_reward_once()
    {
        // Ticking the coin offer off for today keeps it from covering the coupon popup.
        Save.AddIsNViewToday(PopupPremiumType.COIN);
        EnterMain();
        LoadBundles();
        long money = Save.money;
        Run("tap Main.OnClickBtCupon", "set PopupCupon.InputData WELCOME02026", "tap PopupCupon.InputCode");
        Assert.Equal(money + 1000, Save.money);
        Assert.NotNull(Find<PopupCuponReward>());
        Run("back", "back");

        // The same code with dashes is not paid again, and an unknown or empty code pays nothing.
        // A different valid code adds 300.
        Run("tap Main.OnClickBtCupon", "set PopupCupon.InputData WELC-OME0-2026", "tap PopupCupon.InputCode");
        Run("set PopupCupon.InputData NOT-A-CODE", "tap PopupCupon.InputCode");
        Run("set PopupCupon.InputData \"\"", "tap PopupCupon.InputCode");
        Assert.Equal(money + 1000, Save.money);
        Run("set PopupCupon.InputData SHORT777", "tap PopupCupon.InputCode");
        Assert.Equal(money + 1300, Save.money);
    }
}
