/*
 * A network-specific subclass overrides LoadAd, RealShow, Hide and Destroy. This class drives the
 * timers and reports each load, show and close to the placement's AdUnitCtr. A LeanTween timeout
 * turns a stalled load into a failure, and a LeanTween delayed call reloads one second after each
 * close.
 */
using UnityEngine;
using FairyGUI;
using CommonTool;

/// <summary>
/// Load and show state for one network and placement. The state moves notLoad -&gt; loading -&gt;
/// loadSuccess, and back to notLoad on failure, timeout, close or a cancel while loading.
/// </summary>
public class BaseAdViewCtr : MonoBehaviour
{   
    public float timeout = 20.0f;
    int timeoutTimer;
    int delayLoadTimer;
    public AdUnitCtr adPlacementCtr;
    public string placementName;
    public string placementId;
    public AdSDkTypeEnum sdkType;
    public AdIdTypeEnum adIdType;
    public bool isload;
    public bool autoShow;
    public AdLoadState loadState;
    public int rewardResult = AdRewardResult.fail;

    public BaseNativeAdView baseNative;
    public bool isShowing;
    /// <summary>
    /// The placement must already be registered with AdSdkManager, because later callbacks use
    /// adPlacementCtr without checking it.
    /// </summary>
    public virtual void Init(AdSDkTypeEnum sdkType, string placementName,string placementId, AdIdTypeEnum adIdType)
    {
        if (this.baseNative == null)
        {
            this.baseNative = new BaseNativeAdView();
        }
        this.adPlacementCtr = AdSdkManager.Singleton.GetAdUnitCtr(placementName);
        this.isShowing = false;
        this.placementName = placementName;
        this.placementId = placementId; 
        this.adIdType = adIdType;
        this.sdkType = sdkType;
        this.loadState = AdLoadState.notLoad;
    }

    public void RemoveNativeRef()
    {
        if (baseNative != null)
        {
            baseNative.Reset();
        }
    }
    public virtual bool IsLoad()
    {
        return isload;
    }

    public virtual void LoadAd(GComponent nativeParent =null)
    {
        // Destroy runs first, so each load starts from a cleared show flag before the state moves
        // to loading.
        Destroy();
        loadState = AdLoadState.loading;
        // Both pending timers are cancelled before a new timeout is set. A stale timeout or reload
        // therefore cannot fire during this load, and OnTimeout fires after timeout seconds (20 by
        // default).
        LeanTween.cancel(timeoutTimer);
        LeanTween.cancel(delayLoadTimer);
        timeoutTimer = LeanTween.delayedCall(timeout, OnTimeout).uniqueId;
        isload = false;
        this.isShowing = false;
        SetNativeParent(nativeParent);
        Log.log(sdkType + " LoadAd:"+placementName);
    }


    public void Show(GComponent nativeParent = null)
    {
        // The base RealShow returns false, so without an override every Show ends in
        // HandleOnAdClosed with fail.
        isShowing = RealShow(nativeParent);
        if (isShowing)
        {
            // Saves the realtime seconds of the last successful show, keyed by placement name.
            PlayerPrefs.SetFloat(placementName, Time.realtimeSinceStartup);
            SetNativeParent(nativeParent);
            adPlacementCtr.HandleOnAdShow(this);
        }
        else
        {
            HandleOnAdClosed(AdRewardResult.fail);
        }
    }

    public virtual bool RealShow(GComponent nativeParent =null)
    {
        isShowing = false;
        return isShowing;
    }

    public virtual BaseAdViewCtr LoadToShowAd(GComponent nativeParent = null)
    {
        // The result is preset to fail, so a close that never sets a result reports fail. In the
        // loading state nothing happens and the pending load is left to finish.
        SetResult(AdRewardResult.fail);
        switch (loadState)
        {
            case AdLoadState.notLoad:
                LoadAd(nativeParent);
                break;
            case AdLoadState.loadSuccess:
                Show(nativeParent);
                break;
        }
        return this;
    }

	public virtual void Hide()
    {
		isShowing = false;
	}


	public virtual void Destroy()
	{
		isShowing = false;
		loadState = AdLoadState.notLoad;
	}

    public void HandleOnAdLoad()
    {
        isload = true;
        LeanTween.cancel(delayLoadTimer);        
        LeanTween.cancel(timeoutTimer);
        Log.err(sdkType + " :" + placementName + " -> "+ placementId);
        loadState = AdLoadState.loadSuccess;
        adPlacementCtr.HandleOnAdLoadSuccess(this);
        // The unit's autoShow is checked here, not this controller's own field. The show reuses
        // the native parent stored during LoadAd.
        if (adPlacementCtr.autoShow)
        {
            Show((baseNative!=null)? baseNative.nativeParent: null);
        }
    }

    public void  HandleOnAdLoadFailed()
    {
        isload = false;
        LeanTween.cancel(delayLoadTimer);
        LeanTween.cancel(timeoutTimer);
        loadState = AdLoadState.notLoad;
        adPlacementCtr.HandleOnAdLoadFail(this);   
    }

    public void SetResult(int result)
    {
      rewardResult = result;  
    }



	/// <summary>
	/// Any close resets the state and reports the result. It then schedules a new load one second
	/// later, including after a failed Show, so an ad is preloaded for the next request.
	/// </summary>
	public void HandleOnAdClosed(int result)
	{
        Log.err(null);
		Destroy();   
        isShowing = false;
        isload = false;
        HandleShowResult(result);
        delayLoadTimer = LeanTween.delayedCall(1.0f, DelayLoad).uniqueId;
    }

    public void  DelayLoad(object para)
    {
        LoadAd();
    }
	public void HandleShowResult(int result)
    {
        adPlacementCtr.HandleWatchResult(result,this);
      }

    public void  SetNativeParent(GComponent obj)
    {
        if (baseNative!=null && obj!=null)
        {
            baseNative.Init(obj);
        }
    }


    /// <summary>
    /// Destroy resets the state before the failure path notifies the placement.
    /// </summary>
    void OnTimeout()
    {
        this.Destroy();
        HandleOnAdLoadFailed();
    }

    /// <summary>
    /// Unity calls this when the component is destroyed; cancelling the timers stops them calling
    /// back into it afterwards.
    /// </summary>
    void OnDestroy()
    {
        LeanTween.cancel(delayLoadTimer);
        LeanTween.cancel(timeoutTimer);
        Destroy();
    }
    #region Action

    /// <summary>
    /// This also cancels a reload already scheduled by HandleOnAdClosed.
    /// </summary>
    public void CancelShow()
    {
        LeanTween.cancel(delayLoadTimer);
        LeanTween.cancel(timeoutTimer);
        // Without its timeout a load left in loading would block every later LoadToShowAd.
        if (loadState == AdLoadState.loading)
        {
            loadState = AdLoadState.notLoad;
        }
        if (isShowing)
        {
            Hide();
        }
    }
    #endregion
}
