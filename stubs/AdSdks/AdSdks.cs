// Stand-in for the ad network SDKs (GoogleMobileAds, UnityAds, AudienceNetwork, VungleAdSdk): one shared fake ad service, answering on later frames.
using System;
using UnityEngine;

namespace AdSdks
{
    // One ad of network T; T keeps the network's app id apart from the others'.
    public class AdNetwork<T>
    {
        public static string AppId;
        public static void Initialize(string appId) { AppId = appId; }

        public event Action OnLoaded, OnFailed, OnOpened, OnRewarded, OnClosed;
        public bool IsLoaded, IsShowing;
        public Rect[] Rects; // where a shown ad is drawn (a native ad: media view, click button)
        bool rewarded, fullScreen;
        int pending;

        // Answers a few frames later: loaded when initialised and the placement id is set, else failed.
        public void Load(string placementId, bool rewarded, bool fullScreen)
        {
            this.rewarded = rewarded;
            this.fullScreen = fullScreen;
            Hide();
            IsLoaded = false;
            pending = LeanTween.delayedCall(0.1f, () =>
            {
                IsLoaded = !string.IsNullOrEmpty(AppId) && !string.IsNullOrEmpty(placementId);
                (IsLoaded ? OnLoaded : OnFailed)?.Invoke();
            }).uniqueId;
        }

        // A full-screen ad is used up: it reports the reward (rewarded ads) and its close a few frames later.
        // A banner or native ad stays until hidden.
        public bool Show(params Rect[] rects)
        {
            if (!IsLoaded) return false;
            IsShowing = true;
            Rects = rects;
            OnOpened?.Invoke();
            if (fullScreen)
            {
                IsLoaded = false;
                pending = LeanTween.delayedCall(0.1f, () =>
                {
                    IsShowing = false;
                    if (rewarded) OnRewarded?.Invoke();
                    OnClosed?.Invoke();
                }).uniqueId;
            }
            return true;
        }

        public void Hide()
        {
            LeanTween.cancel(pending);
            IsShowing = false;
        }
    }
}

namespace GoogleMobileAds { public class MobileAds : AdSdks.AdNetwork<MobileAds> { } }
namespace UnityAds { public class Advertisement : AdSdks.AdNetwork<Advertisement> { } }
namespace AudienceNetwork { public class AudienceNetworkAds : AdSdks.AdNetwork<AudienceNetworkAds> { } }
namespace VungleAdSdk { public class Vungle : AdSdks.AdNetwork<Vungle> { } }
