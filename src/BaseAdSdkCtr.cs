/*
 * Base for per-network ad controllers: it stores the app ids, and its GetSdkType and GetViewType
 * return Invalid and null for subclasses to override.
 */
using System.Collections.Generic;

public class BaseAdSdkCtr
{
	private string appIdAos;
	private string appIdIos;
	public string appId;
	private Dictionary<string, BaseAdViewCtr> adViewCtrs;
	public virtual void Init(string appIdAos, string appIdIos) 
	{
		this.adViewCtrs = new Dictionary<string, BaseAdViewCtr>();
		SetAppId(appIdAos, appIdIos);
	}

	public virtual AdSDkTypeEnum GetSdkType()
	{
		return AdSDkTypeEnum.Invalid;
	}
	private void SetAppId(string appIdAos, string appIdIos)
	{
		this.appIdAos = appIdAos;
		this.appIdIos = appIdIos;
		// appId is always set to the Android id here, whatever the platform.
		appId = appIdAos;
	}

	public virtual System.Type GetViewType(AdIdTypeEnum adType)
	{
		return null;
	}
}
