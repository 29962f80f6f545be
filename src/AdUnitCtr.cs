using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

/// <summary>
/// One placement: a view per registered network source, in config order. They load one after
/// another, the next when one fails, until one loads; with autoShow on it then shows itself.
/// </summary>
public class AdUnitCtr
{
    public string placementName;
    public bool autoShow;
    public AdTypeCtr adTypeCtr;
    public List<BaseAdViewCtr> views = new List<BaseAdViewCtr>();
    Action<string, int> action;
    GComponent nativeParent;
    int loadIndex = -1; // the view the sequence waits for, -1 when no sequence runs
    int timeoutTimer;

    public AdUnitCtr(AdSdkGroup.AdTypeConfig config)
    {
        placementName = config.placement_name;
        AdIdTypeEnum type;
        Enum.TryParse(config.ad_type, true, out type);
        adTypeCtr = new AdTypeCtr(type, config);
    }

    /// <summary>
    /// Sources of no registered network, or of a network not serving this ad type, are skipped.
    /// </summary>
    public void CreateSdkViewCtrs()
    {
        foreach (var source in adTypeCtr.adConfig.ad_sources)
        {
            var sdk = AdSdkManager.Singleton.GetAdSdkCtr((AdSDkTypeEnum)source.sdkType);
            Type viewType = sdk != null ? sdk.GetViewType(adTypeCtr.type) : null;
            if (viewType != null)
            {
                var view = (BaseAdViewCtr)new GameObject(placementName + "_" + source.source_name).AddComponent(viewType);
                view.Init(sdk.GetSdkType(), placementName, source.placement_id, adTypeCtr.type);
                views.Add(view);
            }
        }
    }

    BaseAdViewCtr LoadedView()
    {
        return views.Find(v => v.IsLoad() && !v.isShowing);
    }

    /// <summary>
    /// action(placementName, result) runs once: when the shown view closes, with timeout when none
    /// loaded within timeout seconds, with fail when every source failed.
    /// </summary>
    public void LoadToShow(float timeout, Action<string, int> action, GComponent nativeParent)
    {
        LeanTween.cancel(timeoutTimer);
        this.action = action;
        this.nativeParent = nativeParent;
        autoShow = true;
        var loaded = LoadedView();
        if (loaded != null)
        {
            loaded.LoadToShowAd(nativeParent);
            return;
        }
        timeoutTimer = LeanTween.delayedCall(timeout, () => Finish(AdRewardResult.timeout)).uniqueId;
        if (loadIndex < 0)
        {
            LoadFrom(0);
        }
    }

    public void SeqLoadAdNotShow()
    {
        if (loadIndex < 0 && LoadedView() == null)
        {
            autoShow = false;
            nativeParent = null;
            LoadFrom(0);
        }
    }

    void LoadFrom(int index)
    {
        loadIndex = index;
        if (index < views.Count)
        {
            views[index].LoadAd(nativeParent);
        }
        else
        {
            loadIndex = -1;
            Finish(AdRewardResult.fail);
        }
    }

    void Finish(int result)
    {
        LeanTween.cancel(timeoutTimer);
        autoShow = false;
        var a = action;
        action = null;
        if (a != null)
        {
            a(placementName, result);
        }
    }

    public void HandleOnAdLoadSuccess(BaseAdViewCtr view)
    {
        loadIndex = -1;
    }

    public void HandleOnAdLoadFail(BaseAdViewCtr view)
    {
        // Only the view the sequence waits for moves it on (not a reload after a close).
        if (loadIndex >= 0 && views[loadIndex] == view)
        {
            LoadFrom(loadIndex + 1);
        }
    }

    public void HandleOnAdShow(BaseAdViewCtr view)
    {
        LeanTween.cancel(timeoutTimer);
        autoShow = false;
        adTypeCtr.Reset();
    }

    public void HandleWatchResult(int result, BaseAdViewCtr view)
    {
        Finish(result);
    }

    /// <summary>
    /// cur_interval_time counts the whole seconds since the last show BaseAdViewCtr.Show saved.
    /// </summary>
    public bool CheckIsCD()
    {
        if (PlayerPrefs.HasKey(placementName))
        {
            adTypeCtr.cur_interval_time = (int)(Time.realtimeSinceStartup - PlayerPrefs.GetFloat(placementName));
        }
        return !adTypeCtr.CheckIsValid();
    }

    public void AddCurIntervalTimes()
    {
        adTypeCtr.AddCurIntervalTimes();
    }

    public bool IsCanShow(bool isPreload)
    {
        return !CheckIsCD() && (!isPreload || LoadedView() != null);
    }

    public bool IsShowing()
    {
        return views.Exists(v => v.isShowing);
    }

    public void HideAd()
    {
        foreach (var v in views)
        {
            v.Hide();
        }
    }

    public void CancelLoadToShow()
    {
        LeanTween.cancel(timeoutTimer);
        action = null;
        autoShow = false;
        loadIndex = -1;
        foreach (var v in views)
        {
            v.CancelShow();
        }
    }
}
