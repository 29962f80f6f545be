/*
 * Central singleton that owns the ad networks and the placements and routes the game's ad calls by
 * placement name. Awake registers a controller for each chosen network when IsEnableUse is already
 * set, using app ids from adIdConfigAsset. InitWithRemoteConfig then builds one AdUnitCtr per
 * placement from JSON, taken from PlayerPrefs "Ad_Config" or else adPlacementAsset, and runs
 * initCmp. Until that Init has run, LoadToShowAd reports fail at once and lookups find no
 * placement. While IsEnableUse is false, every public query returns its fallback value without
 * touching the placements.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using System;
using Firebase;
using UnityEngine.UI;
using GoogleMobileAds;
using UnityAds;
using AudienceNetwork;
using VungleAdSdk;
using CommonTool;
using Log = CommonTool.Log;


public class AdSdkManager : MonoBehaviour
{
	[HideInInspector] public bool IsEnableUse;
	[HideInInspector] private bool isInit;
	public InputField field;
	public TextAsset adPlacementAsset;
	public TextAsset adIdConfigAsset;
	private static AdSdkManager mSingleton;
	public static AdSdkManager Singleton { get { return mSingleton; } }

	[HideInInspector] public AdSdkGroup.ADIdConfig idConfig;
	int timer;
	/// <summary>
	/// Completion callback kept from InitWithRemoteConfig and invoked at the end of each Init.
	/// </summary>
	Action initCmp;
	bool isRemoteConfigFinish;
	string remoteConfig;
	string defaultConfig;   
	private AdSdkGroup.ADSDkListConfig sdkListConfig;
	/// <summary>
	/// Network controllers keyed by network type; this is created on the first RegisterAdSdk call,
	/// so it stays null when no network was registered.
	/// </summary>
	public Dictionary<AdSDkTypeEnum, BaseAdSdkCtr> adGroup;
	/// <summary>
	/// Placement controllers keyed by placement name; each Init replaces this with a new
	/// dictionary, so controllers from an earlier Init are no longer found.
	/// </summary>
	public Dictionary<string, AdUnitCtr> adUnitGroup;

	void Awake()
	{
		mSingleton = this;
		// IsEnableUse must be true before Awake runs, or no network is ever registered.
		if (IsEnableUse)
		{			
			InitAdGroup();
		}
	}

	void Start()
	{
	}

	#region setting
	public void InitWithRemoteConfig(Action initCmp = null)
	{   
		Log.err("AdSdkMgr is enabel:" + IsEnableUse);
		if (!IsEnableUse)
		{
			return;
		}

		FirebaseRemoteManager.Init(null);
		this.initCmp = initCmp;
		// A config saved in PlayerPrefs wins over the bundled asset; the asset is used only when
		// the saved string is empty.
		defaultConfig = PlayerPrefs.GetString("Ad_Config");
		if (string.IsNullOrEmpty(defaultConfig) && adPlacementAsset != null)
		{
			defaultConfig = adPlacementAsset.text;
		}
		Log.err("defaultConfig" + defaultConfig);
		Init(null);
	}

	public void HandleFetchRemoteDataTimeOut()
	{
		Init(null);
	}
	/// <summary>
	/// Both shown callers pass null, so the placement list always comes from defaultConfig; the
	/// null-check path in InitSdkListConfig is kept for a passed-in config.
	/// </summary>
	private void Init(AdSdkGroup.ADSDkListConfig config)
	{
		LeanTween.cancel(timer);
		adUnitGroup = new Dictionary<string, AdUnitCtr>();
		Log.err("AdSdkMgr init");
		InitSdkListConfig(config);
		CreateSdkViewCtrs();
		isInit = true;
		if (initCmp != null)
		{
			initCmp();
		}
	}

	public AdSdkGroup.ADSDkListConfig GetSdkConfigFromJson(string config)
	{
		AdSdkGroup.ADSDkListConfig result = null;
		// JsonUtility cannot parse a top-level array, so the array is wrapped as an object field.
		// Doubled braces are literal braces in string.Format, so "[{...}]" becomes
		// {"list":[{...}]}.
		string json = string.Format("{{\"list\":{0}}}", config);
		Log.err("begin parse json");
		try
		{
			// For a null or empty config the parse is skipped and null is returned. Parse
			// exceptions are logged and also give null.
			if (!string.IsNullOrEmpty(config))
			{
				result = JsonUtility.FromJson<AdSdkGroup.ADSDkListConfig>(json);
			}
		}
		catch (Exception e)
		{
			Log.err("parse json config error:" + e);
		}

		return result;
	}

	void InitAdIdConfig(string json)
	{
		try
		{
			// Empty JSON sets idConfig to null. A throwing parse leaves idConfig as it was, and
			// the check below then replaces a null with a default instance.
			var config = string.IsNullOrEmpty(json) ? null : JsonUtility.FromJson<AdSdkGroup.ADIdConfig>(json);
			idConfig = config;
		}
		catch (Exception)
		{

		}

		// After this, idConfig is never null, so InitAdGroup can read its id fields directly.
		if (idConfig == null)
		{
			idConfig = new AdSdkGroup.ADIdConfig();
		}
	}

	private void InitSdkListConfig(AdSdkGroup.ADSDkListConfig sdkListConfig)
	{
		// When neither source yields a list, no placement is added and adUnitGroup stays empty.
		// Init still marks the manager initialized.
		this.sdkListConfig = sdkListConfig != null ? sdkListConfig : GetSdkConfigFromJson(defaultConfig);
		if (this.sdkListConfig == null)
		{
			Log.err("Fetal Error: ad placement config is null");
			return;
		}
		foreach (var c in this.sdkListConfig.list)
		{
			// Entries without ad_sources are skipped. A duplicate placementName makes
			// Dictionary.Add throw and stops the loop.
			if (c.ad_sources != null)
			{
				var adUnit = new AdUnitCtr(c);
				this.adUnitGroup.Add(adUnit.placementName, adUnit);
			}
		}
	}

	public void CreateSdkViewCtrs()
	{
		foreach (var adUnit in adUnitGroup.Values)
		{
			adUnit.CreateSdkViewCtrs();
		}
	}
	#endregion

	public void CancelAllAdsShow()
	{
		if (adUnitGroup == null)
		{
			return;
		}
		foreach (var adUnit in adUnitGroup.Values)
		{
			adUnit.CancelLoadToShow();
		}
	}

	void InitAdGroup()
	{
		InitAdIdConfig(adIdConfigAsset != null ? adIdConfigAsset.text : null);
		Log.err("RegisterAdSdk");
		// Without the input field every network is registered. With it, a network is registered
		// only when the field text contains the decimal form of its enum value. This is a
		// substring test, so a value of 1 also matches text holding "10".
		if (field == null)
		{
			RegisterAdSdk(AdSDkTypeEnum.GP, idConfig.gp_id_android, idConfig.gp_id_ios);
			RegisterAdSdk(AdSDkTypeEnum.FB, idConfig.fb_id_android, idConfig.fb_id_ios);
			RegisterAdSdk(AdSDkTypeEnum.Vungle, idConfig.vungle_id_android, idConfig.vungle_id_ios);
			RegisterAdSdk(AdSDkTypeEnum.Unity, idConfig.unityads_id_android, idConfig.unityads_id_ios);
		}
		else
		{
			if (field.text.Contains(((int)AdSDkTypeEnum.GP).ToString()))
			{
				RegisterAdSdk(AdSDkTypeEnum.GP, idConfig.gp_id_android, idConfig.gp_id_ios);
			}
			if (field.text.Contains(((int)AdSDkTypeEnum.FB).ToString()))
			{
				RegisterAdSdk(AdSDkTypeEnum.FB, idConfig.fb_id_android, idConfig.fb_id_ios);
			}
			if (field.text.Contains(((int)AdSDkTypeEnum.Vungle).ToString()))
			{
				RegisterAdSdk(AdSDkTypeEnum.Vungle, idConfig.vungle_id_android, idConfig.vungle_id_ios);
			}
			if (field.text.Contains(((int)AdSDkTypeEnum.Unity).ToString()))
			{
				RegisterAdSdk(AdSDkTypeEnum.Unity, idConfig.unityads_id_android, idConfig.unityads_id_ios);
			}
		}
	}

	/// <summary>
	/// Adding the same type twice makes Dictionary.Add throw. Types with no case here, such as
	/// Mediation, register nothing. Init runs only after the controller is in adGroup.
	/// </summary>
	public void RegisterAdSdk(AdSDkTypeEnum type, string appIdAos, string appIdIos)
	{
		if (adGroup == null)
		{
			adGroup = new Dictionary<AdSDkTypeEnum, BaseAdSdkCtr>();
		}
		BaseAdSdkCtr sdkCtr = null;
		switch (type)
		{
			case AdSDkTypeEnum.GP:
				sdkCtr = new GPAdCtr();
				break;
			case AdSDkTypeEnum.FB:
				sdkCtr = new FBAdCtr();
				break;
			case AdSDkTypeEnum.Vungle:
				sdkCtr = new VungleAdCtr();
				break;
			case AdSDkTypeEnum.Unity:
				sdkCtr = new UnityAdCtr();
				break;
			default:
				break;
		}
		if (sdkCtr != null)
		{
			adGroup.Add(type, sdkCtr);
			sdkCtr.Init(appIdAos, appIdIos);
		}
	}

	#region 协议调用

	public void SeqLoadAdNotShow(string placementName)
	{
		AdUnitCtr ctr = GetAdUnitCtr(placementName);
		if (ctr != null)
		{
			ctr.SeqLoadAdNotShow();
		}		
	}


	/// <summary>
	/// Loads to show ad.
	/// </summary> 
	/// <remarks>
	/// 对aol模式的加载显示协议 
	/// </remarks>
	/// <param name="placementName">Placement name.</param>
	/// <param name="timeout">Timeout.广告拉取超时时间.</param>
	/// <param name="action">Action.场景回调.</param>
	/// <param name="nativeParent">Native parent.制定原生广告需要叠加的fgui节点.</param>
	public void LoadToShowAd(string placementName,float timeout = 5.0f, Action<string,int> action = null, GComponent nativeParent =null)
	{
		Log.err(placementName);
		AdUnitCtr ctr = GetAdUnitCtr(placementName);
		// If the manager is disabled, not initialized, or the placement is unknown, the callback
		// still fires at once with AdRewardResult.fail. A caller therefore gets an answer even
		// when no ad is tried.
		if (IsEnableUse && isInit && ctr != null)
		{
			ctr.LoadToShow(timeout, action, nativeParent);
		}
		else
		{
			if (action!=null)
			{
				action(placementName, AdRewardResult.fail);
			}
		}
		
	}

	public void HideAd(string placementName)
	{
		if (!IsEnableUse)
		{
			return;
		}
		AdUnitCtr ctr = GetAdUnitCtr(placementName);
		if (ctr != null)
		{
			ctr.HideAd();
		}

	}

	public bool IsInCD(string placementName)
	{
		if (!IsEnableUse)
		{
			return true;
		}
		AdUnitCtr ctr = GetAdUnitCtr(placementName);
		// An unknown placement, or a disabled manager, counts as cooling down, so callers will not
		// try to show it.
		return (ctr == null || (ctr != null && ctr.CheckIsCD()));
	}

	public bool IsCanShow(string placementName, bool isPreload)
	{
		if (!IsEnableUse)
		{
			return false;
		}
		AdUnitCtr ctr = GetAdUnitCtr(placementName);
		return (ctr  != null && ctr.IsCanShow(isPreload));
	}

	public bool IsShowing(string placementName)
	{
		if (!IsEnableUse)
		{
			return false;
		}
		AdUnitCtr ctr = GetAdUnitCtr(placementName);
		return ctr != null && ctr.IsShowing();
	}
	#endregion

	public void LoadAdIdConfig(Dictionary<AdIdTypeEnum, string> sdkMgrDict, AdSDkTypeEnum type)
	{
		//广告配置
		var adIdConfigsJson = AdSdkGroup.FileTool.loadConfigFile(type.ToString() + "Config.json");
		if (!string.IsNullOrEmpty(adIdConfigsJson))
		{
			var config = JsonUtility.FromJson<AdSdkGroup.ADIdConfig>(adIdConfigsJson);
		}
	}

	/// <summary>
	/// Unity calls this with true when the app goes to the background and with false when it
	/// returns.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			OnPause();
		}
		else
		{
			OnResume();
		}
	}

	void OnPause()
	{
	}

	void OnResume()
	{
	}
	#region get ad ctrl
	public BaseAdSdkCtr GetAdSdkCtr(AdSDkTypeEnum sdkType)
	{
		if (!IsEnableUse)
		{
			return null;
		}
		BaseAdSdkCtr ctr = null;
		if (adGroup != null)
		{
			adGroup.TryGetValue(sdkType, out ctr);
		}
		return ctr;
	}

	/// <summary>
	/// Gets the ad unit ctr.
	/// </summary>
	/// <returns>The ad unit ctr.</returns>
	/// <param name="placementName">Placement name.每个广告位的唯一名称</param>
	public AdUnitCtr GetAdUnitCtr(string placementName)
	{
		if (!IsEnableUse)
		{
			return null;
		}
		AdUnitCtr ctr = null;
		if (adUnitGroup != null)
		{
			adUnitGroup.TryGetValue(placementName, out ctr);
		}
		if (ctr == null)
		{
			Log.err("There is no AdUnitCtr with placementName:" + placementName);
		}
		return ctr;
	}
	/// <summary>
	/// Adds one to the placement's count of passed opportunities, which its cooldown check compares
	/// against interval_times.
	/// </summary>
	public void AddAdIntervalTimes(string placementName)
	{
		AdUnitCtr ctr = GetAdUnitCtr(placementName);
		if (ctr != null)
		{
			ctr.AddCurIntervalTimes();
		}
	}
	#endregion

	void OnDestroy()
	{
	}
}
