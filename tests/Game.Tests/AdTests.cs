/*
 * Exercises AdSdkManager through xUnit in the shared "Game" collection, with all elapsed time
 * simulated by running GameFixture frames. Make sets the manager's text assets and optional
 * InputField while its GameObject is inactive and then activates it. P and S build placement JSON
 * for a test, and Show calls LoadToShowAd, runs frames and returns the "name:result" strings the
 * callback collected. The tests check expected results for unknown, loaded, timed-out and failed
 * placements, cooldown by count and seconds, an InputField limiting the SDKs, a remote config
 * overriding shipped placements, native ads laid out in a FairyGUI parent, and cancellation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Game")]
public class AdTests
{
    /// <summary>An AdSdkManager set up as the Player's scene does, with the shipped placements unless others are given.</summary>
    static AdSdkManager Make(string placements = null, string field = null, bool init = true)
    {
        var go = new GameObject("AdSdkManager");
        // Everything below is assigned before SetActive(true), so whatever the component does on
        // activation already sees the placement config, the id config and the optional field.
        go.SetActive(false);
        var m = go.AddComponent<AdSdkManager>();
        m.IsEnableUse = true;
        // When no placements are given, the shipped Config/ad_placement.json is read through
        // Base.IOTools.
        m.adPlacementAsset = new TextAsset(placements ?? Base.IOTools.ReadText("Config/ad_placement.json"));
        m.adIdConfigAsset = new TextAsset(Base.IOTools.ReadText("Config/ad_id_config.json"));
        if (field != null)
        {
            m.field = new GameObject("field").AddComponent<InputField>();
            m.field.text = field;
        }
        go.SetActive(true);
        if (init)
        {
            // Passing init false lets a test call InitWithRemoteConfig itself, for example from
            // Lua or after an early CancelAllAdsShow.
            m.InitWithRemoteConfig();
        }
        return m;
    }

    /// <summary>A one-placement config; sources as S(...) joined by commas.</summary>
    static string P(string name, string type, string sources, int times = 0, int time = 0)
    {
        // Single quotes are swapped for double quotes only after concatenation, so a name
        // containing a quote would break the JSON. For example,
        // P("wf","interstitial",S("admob","")) yields a one-element array with interval_times 0,
        // interval_time 0, used_days "0" and ad_sources
        // [{"source_name":"admob","placement_id":""}].
        return ("[{'placement_name':'" + name + "','ad_type':'" + type + "','interval_times':" + times + ",'interval_time':" + time
            + ",'used_days':'0','ad_sources':[" + sources + "]}]").Replace('\'', '"');
    }

    static string S(string network, string id)
    {
        return "{\"source_name\":\"" + network + "\",\"placement_id\":\"" + id + "\"}";
    }

    /// <summary>Runs frames for that many seconds of frame time.</summary>
    static void Wait(float seconds)
    {
        // The count is rounded up so that at least the requested time passes. For example,
        // Wait(0.05f) with a deltaTime of 0.02 runs ceil(2.5) = 3 frames.
        GameFixture.Frames((int)Math.Ceiling(seconds / Time.deltaTime));
    }

    /// <summary>LoadToShowAd, then frames; the callbacks it got.</summary>
    static List<string> Show(AdSdkManager m, string name, float timeout = 5, GComponent parent = null, float wait = 0.5f)
    {
        var got = new List<string>();
        m.LoadToShowAd(name, timeout, (n, r) => got.Add(n + ":" + r), parent);
        Wait(wait);
        return got;
    }

    [Fact]
    public void LuaRewardPlacementGetsSuccessUnknownFailsAtOnce()
    {
        Make(init: false);
        GameFixture.Lua(@"ad_got = {}
            local m = CS.AdSdkManager.Singleton
            m:InitWithRemoteConfig(function() end)
            local cb = function(n, r) ad_got[#ad_got + 1] = string.format('%s:%d', n, r) end
            m:LoadToShowAd('reward_video', 5, cb)
            m:LoadToShowAd('nowhere', 5, cb)");
        // The unknown placement is expected to report 0 synchronously, so it lands first in ad_got
        // even though it was requested second. The reward result appears only after frames run.
        Assert.Equal("nowhere:0", GameFixture.Lua("return ad_got[1]")[0]);
        Wait(0.5f);
        Assert.Equal("reward_video:1", GameFixture.Lua("return ad_got[2]")[0]);
    }

    [Fact]
    public void WaterfallLoadsFromSecondSource()
    {
        var m = Make(P("wf", "interstitial", S("admob", "") + "," + S("vungle", "v1")));
        Assert.Equal(new[] { "wf:1" }, Show(m, "wf"));
        // views[0] is the admob source with an empty id and is expected to be unloaded, so the
        // single success has to come from the vungle source.
        Assert.False(m.GetAdUnitCtr("wf").views[0].IsLoad());
    }

    [Fact]
    public void NoneLoadedInTimeReportsTimeoutOnce()
    {
        var m = Make(P("slow", "reward", S("unity", "u1")));
        // The 0.05 s timeout is far shorter than the 0.5 s of frames Show runs. A single "slow:3"
        // therefore shows the timeout is reported once, and the placement must not be left
        // showing.
        Assert.Equal(new[] { "slow:3" }, Show(m, "slow", 0.05f));
        Assert.False(m.IsShowing("slow"));
    }

    [Fact]
    public void EverySourceFailedReportsFailAndMediationIsSkipped()
    {
        var m = Make(P("none", "reward", S("admob", "") + "," + S("mediation", "x") + "," + S("fb", "")));
        // Three sources are listed but two views are expected, because the mediation source gets
        // no view.
        Assert.Equal(2, m.GetAdUnitCtr("none").views.Count);
        Assert.Equal(new[] { "none:0" }, Show(m, "none"));
    }

    [Fact]
    public void ShowStartsCooldownUntilTimeAndTimesPass()
    {
        var m = Make(P("cd", "interstitial", S("admob", "g1"), 1, 2));
        Assert.False(m.IsInCD("cd"));
        // With interval_times 1 and interval_time 2, nothing is in cooldown at first. Showing is
        // refused until SeqLoadAdNotShow has loaded an ad, and that load is expected not to show
        // it.
        Assert.False(m.IsCanShow("cd", true));
        m.SeqLoadAdNotShow("cd");
        Wait(0.2f);
        Assert.False(m.IsShowing("cd"));
        Assert.True(m.IsCanShow("cd", true));
        Assert.Equal(new[] { "cd:1" }, Show(m, "cd", wait: 2.2f));
        Assert.True(m.IsInCD("cd"));
        m.AddAdIntervalTimes("cd");
        // After a show the placement is in cooldown, and a single AddAdIntervalTimes, matching
        // interval_times 1, is expected to end it.
        Assert.False(m.IsInCD("cd"));

        m.LoadToShowAd("cd");
        Assert.True(m.IsShowing("cd"));
        m.AddAdIntervalTimes("cd");
        // After this second show, one more AddAdIntervalTimes is expected to leave the cooldown in
        // place. Only 2.2 s of frames, exceeding the 2 s interval_time, clear it.
        Assert.True(m.IsInCD("cd"));
        Wait(2.2f);
        Assert.False(m.IsInCD("cd"));
    }

    [Fact]
    public void InputFieldTwoRegistersOnlyFB()
    {
        // An InputField text of "2" is expected to register only the FB SDK, so the admob source
        // of this placement gets no view.
        var m = Make(P("fbonly", "reward", S("admob", "g") + "," + S("fb", "f")), "2");
        Assert.NotNull(m.GetAdSdkCtr(AdSDkTypeEnum.FB));
        Assert.Null(m.GetAdSdkCtr(AdSDkTypeEnum.GP));
        Assert.Equal(AdSDkTypeEnum.FB, Assert.Single(m.GetAdUnitCtr("fbonly").views).sdkType);
    }

    [Fact]
    public void RemoteAdConfigReplacesShippedPlacements()
    {
        string file = Path.Combine(Application.persistentDataPath, "firebase_remote_config.json");
        File.WriteAllText(file, "{\"Ad_Config\":" + P("remote", "reward", S("fb", "f")) + "}");
        try
        {
            var m = Make();
            Assert.NotNull(m.GetAdUnitCtr("remote"));
            Assert.Null(m.GetAdUnitCtr("reward_video"));
        }
        finally
        {
            File.Delete(file);
            // Both the file and the Ad_Config pref are cleared, so later tests in the shared
            // collection see the shipped placements again.
            PlayerPrefs.SetString("Ad_Config", "");
        }
    }

    [Fact]
    public void NativeAdFillsParentRectsAndHideHidesParent()
    {
        string pkg = Path.Combine(Directory.CreateTempSubdirectory().FullName, "AdTestPkg.txt");
        // The package text defines mediaView at 10,20 with size 300x150 and clickBtn at 10,180
        // with size 300x40. These are exactly the rects asserted below.
        File.WriteAllText(pkg, "component Native\ncomponent mediaView 10 20 300 150\nbutton clickBtn 10 180 300 40\n");
        UIPackage.AddPackage(pkg);
        var parent = UIPackage.CreateObject("AdTestPkg", "Native").asCom;
        var m = Make();
        // A native ad shown into a parent is expected to report no callback within 0.2 s while it
        // stays showing.
        Assert.Empty(Show(m, "shop_native", parent: parent, wait: 0.2f));
        var view = (SdkAdView<AudienceNetwork.AudienceNetworkAds>)m.GetAdUnitCtr("shop_native").views[0];
        Assert.True(view.isShowing && parent.visible);
        Assert.Equal(new Rect(10, 20, 300, 150), view.baseNative.mediaViewRect);
        Assert.Equal(new[] { new Rect(10, 20, 300, 150), new Rect(10, 180, 300, 40) }, view.ad.Rects);
        m.HideAd("shop_native");
        Assert.False(parent.visible);
    }

    [Fact]
    public void NativeWithoutParentFailsToShow()
    {
        // Without a parent component, the native placement is expected to report 0.
        Assert.Equal(new[] { "shop_native:0" }, Show(Make(), "shop_native"));
    }

    [Fact]
    public void CancelledShowNeverReports()
    {
        var m = Make(init: false);
        // Cancelling before initialisation is expected not to throw. The second cancel, after the
        // request, must suppress the callback entirely and stop the showing.
        m.CancelAllAdsShow();
        m.InitWithRemoteConfig();
        var got = new List<string>();
        m.LoadToShowAd("reward_video", 5, (n, r) => got.Add(n));
        m.CancelAllAdsShow();
        Wait(0.5f);
        Assert.Empty(got);
        Assert.False(m.IsShowing("reward_video"));
    }
}
