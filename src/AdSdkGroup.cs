using System;
using System.Collections.Generic;

namespace AdSdkGroup
{
    /// <summary>
    /// The app id of each network, per platform (ad_id_config.json).
    /// </summary>
    [Serializable]
    public class ADIdConfig
    {
        public string gp_id_android;
        public string gp_id_ios;
        public string fb_id_android;
        public string fb_id_ios;
        public string vungle_id_android;
        public string vungle_id_ios;
        public string unityads_id_android;
        public string unityads_id_ios;
    }

    [Serializable]
    public class ADSDkListConfig
    {
        public List<AdTypeConfig> list;
    }

    /// <summary>
    /// One placement. ad_type is the name of an AdIdTypeEnum value: "banner", "interstitial", "reward" or "native".
    /// </summary>
    [Serializable]
    public class AdTypeConfig
    {
        public string placement_name;
        public string ad_type;
        public List<AdResource> ad_sources;
        public int interval_times;
        public int interval_time;
        public string used_days;
    }

    /// <summary>
    /// One network source of a placement: source_name is "admob", "fb", "vungle", "unity" or "mediation".
    /// </summary>
    [Serializable]
    public class AdResource
    {
        public string source_name;
        public string placement_id;
        public int sdkType;
    }

    public static class FileTool
    {
        /// <summary>
        /// The text of Config/fileName, null when absent.
        /// </summary>
        public static string loadConfigFile(string fileName)
        {
            return Base.IOTools.ReadText("Config/" + fileName);
        }
    }
}
