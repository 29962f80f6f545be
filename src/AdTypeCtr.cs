/*
 * Frequency-cap state for one ad type of a placement. Init sets the counters to the configured
 * thresholds, so a new instance passes the interval checks at once. AddCurIntervalTimes raises the
 * count and Reset zeroes both counters, which starts a new cooldown. Updatetype writes a network
 * type code into each configured source, chosen from its source_name string.
 */
using CommonTool;

public class AdTypeCtr
{
    public AdIdTypeEnum type;
    public  AdSdkGroup.AdTypeConfig adConfig;
    public int cur_interval_times;
    public int cur_interval_time;
    public int cur_used_days = 1;
    public AdTypeCtr(AdIdTypeEnum type, AdSdkGroup.AdTypeConfig adConfig)
    {
        this.type = type;
        this.Init(adConfig);
    }

    public void Init(AdSdkGroup.AdTypeConfig adConfig)
    {
        this.adConfig = adConfig;
        Updatetype(adConfig);
        // adConfig must be non-null here, because its interval fields are read directly even
        // though Updatetype tolerates null.
        this.cur_interval_times = this.adConfig.interval_times;
        this.cur_interval_time = this.adConfig.interval_time;
    }

    public void Updatetype(AdSdkGroup.AdTypeConfig adConfig)
    {
        if (adConfig == null || adConfig.ad_sources == null)
        {
            return;
        }
        foreach (AdSdkGroup.AdResource resource in adConfig.ad_sources)
        {
            switch (resource.source_name)
            {
                // Matching is exact and case-sensitive. Any other source_name keeps its current
                // sdkType.
                case "fb":
                    resource.sdkType = (int)AdSDkTypeEnum.FB;
                    break;
                case "admob":
                    resource.sdkType = (int)AdSDkTypeEnum.GP;
                    break;
                case "vungle":
                    resource.sdkType = (int)AdSDkTypeEnum.Vungle;
                    break;
                case "unity":
                    resource.sdkType = (int)AdSDkTypeEnum.Unity;
                    break;
                case "mediation":
                    resource.sdkType = (int)AdSDkTypeEnum.Mediation;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 检查是否在可显示范围 false表示在冷却中
    /// </summary>
    /// <returns></returns>
    public bool CheckIsValid()
    {
        if (this.adConfig == null)
        {
            return true;
        }
        int day = 0;
        // used_days is a string, and an empty or unparsable value leaves day at 0. With
        // cur_used_days starting at 1, the day test then always passes. For used_days "3", it
        // fails until cur_used_days reaches 3.
        int.TryParse(this.adConfig.used_days, out day);
        // For example, with interval_times 2 and the count just Reset to 0, two
        // AddCurIntervalTimes calls are needed before this is valid again.
        bool isValid = this.adConfig != null && this.cur_used_days >= day
            && this.cur_interval_times >= this.adConfig.interval_times
            && this.cur_interval_time >= this.adConfig.interval_time;

        if (!isValid)
        {
            CommonTool.Log.log("该广告位冷却CD中");
        }

        return isValid;
    }

    public void AddCurIntervalTimes()
    {
        this.cur_interval_times++;
    }



    /// <summary>
    /// With a threshold of 0, the zeroed counter still meets it, so Reset starts no cooldown for
    /// that field.
    /// </summary>
    public void Reset()
    {
        this.cur_interval_times = 0;
        this.cur_interval_time = 0;
    }
}
