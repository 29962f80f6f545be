using System;
using UnityEngine;
using Firebase;

public static class FirebaseRemoteManager
{
    /// <summary>
    /// Fetches the remote config; a non-empty "Ad_Config" is saved to the preference
    /// AdSdkManager.InitWithRemoteConfig reads first.
    /// </summary>
    public static void Init(Action onFetched)
    {
        RemoteConfig.FetchAndActivate();
        string adConfig = RemoteConfig.GetString("Ad_Config");
        if (!string.IsNullOrEmpty(adConfig))
        {
            PlayerPrefs.SetString("Ad_Config", adConfig);
        }
        if (onFetched != null)
        {
            onFetched();
        }
    }
}
