using System;
using FairyGUI;

/// <summary>
/// A network served through its SDK T: initialises it with the app id and gives SdkAdView&lt;T&gt;
/// for the ad types it serves.
/// </summary>
public class NetworkAdCtr<T> : BaseAdSdkCtr where T : AdSdks.AdNetwork<T>, new()
{
    AdSDkTypeEnum sdkType;
    AdIdTypeEnum[] served;

    protected NetworkAdCtr(AdSDkTypeEnum sdkType, params AdIdTypeEnum[] served)
    {
        this.sdkType = sdkType;
        this.served = served;
    }

    public override AdSDkTypeEnum GetSdkType()
    {
        return sdkType;
    }

    public override void Init(string appIdAos, string appIdIos)
    {
        base.Init(appIdAos, appIdIos);
        AdSdks.AdNetwork<T>.Initialize(appId);
    }

    public override Type GetViewType(AdIdTypeEnum adType)
    {
        return Array.IndexOf(served, adType) >= 0 ? typeof(SdkAdView<T>) : null;
    }
}

public class GPAdCtr : NetworkAdCtr<GoogleMobileAds.MobileAds>
{
    public GPAdCtr() : base(AdSDkTypeEnum.GP, AdIdTypeEnum.banner, AdIdTypeEnum.interstitial, AdIdTypeEnum.reward) { }
}

public class FBAdCtr : NetworkAdCtr<AudienceNetwork.AudienceNetworkAds>
{
    public FBAdCtr() : base(AdSDkTypeEnum.FB, AdIdTypeEnum.banner, AdIdTypeEnum.interstitial, AdIdTypeEnum.reward, AdIdTypeEnum.native) { }
}

public class VungleAdCtr : NetworkAdCtr<VungleAdSdk.Vungle>
{
    public VungleAdCtr() : base(AdSDkTypeEnum.Vungle, AdIdTypeEnum.interstitial, AdIdTypeEnum.reward) { }
}

public class UnityAdCtr : NetworkAdCtr<UnityAds.Advertisement>
{
    public UnityAdCtr() : base(AdSDkTypeEnum.Unity, AdIdTypeEnum.banner, AdIdTypeEnum.interstitial, AdIdTypeEnum.reward) { }
}

/// <summary>
/// One ad of network T for one placement. A native ad is drawn in the rects of the parent's
/// mediaView and clickBtn, and the parent is visible only while it shows.
/// </summary>
public class SdkAdView<T> : BaseAdViewCtr where T : AdSdks.AdNetwork<T>, new()
{
    public T ad;

    public override void LoadAd(GComponent nativeParent = null)
    {
        base.LoadAd(nativeParent);
        ad = new T();
        ad.OnLoaded += HandleOnAdLoad;
        ad.OnFailed += HandleOnAdLoadFailed;
        // A reward ad succeeds only when it reports the reward; the others when they open.
        ad.OnOpened += () => SetResult(adIdType == AdIdTypeEnum.reward ? AdRewardResult.fail : AdRewardResult.success);
        ad.OnRewarded += () => SetResult(AdRewardResult.success);
        ad.OnClosed += () => HandleOnAdClosed(rewardResult);
        ad.Load(placementId, adIdType == AdIdTypeEnum.reward, adIdType == AdIdTypeEnum.interstitial || adIdType == AdIdTypeEnum.reward);
    }

    public override bool RealShow(GComponent nativeParent = null)
    {
        SetNativeParent(nativeParent);
        if (ad == null || (adIdType == AdIdTypeEnum.native && !baseNative.IsValid()) || !ad.Show(baseNative.mediaViewRect, baseNative.clickBtnRect))
        {
            return false;
        }
        baseNative.Show();
        return true;
    }

    public override void Hide()
    {
        base.Hide();
        if (ad != null)
        {
            ad.Hide();
        }
        baseNative.Hide();
    }

    public override void Destroy()
    {
        Hide();
        base.Destroy();
        ad = null;
    }
}
