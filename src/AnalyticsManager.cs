using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The game's analytics, sent as Facebook app events.
/// </summary>
public static class AnalyticsManager
{
    public static void Init()
    {
        FB.Init();
    }

    public static void LogEvent(string eventName, float valueToSum, string data)
    {
        var parameters = new Dictionary<string, object>();
        parameters["data"] = data;
        FB.LogAppEvent(eventName, valueToSum, parameters);
    }
}
