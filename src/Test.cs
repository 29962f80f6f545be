/*
 * A Unity test panel that draws buttons sending analytics and Facebook app events, loading the
 * Facebook settings asset and logging a test purchase. Start initializes AnalyticsManager once,
 * and OnGUI redraws every button on each GUI event through GetGui.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity.Example;
using Facebook.Unity.Settings;
using Facebook.Unity;

class Test : ConsoleBase
{

    // Use this for initialization
    void Start()
    {
        AnalyticsManager.Init();
    }

    protected void OnGUI()
    {

        GetGui();
    }

    protected void GetGui()
    {

        if (Button("testButton"))
        {
            AnalyticsManager.LogEvent("key", 50, "asd");
            // Returning here skips drawing the later buttons for this GUI pass.
            return;
        }
        if (Button("LogEvent"))
        {
            Debug.LogError("on click LogEvent");
            FB.LogAppEvent("this is test FB log Event");
            Debug.LogError("on click log  data");
            logEvent("testEvent", 260, "testData");
        }
        Button("ModifyAppId");
        if (Button("TestLoadAsset"))
        {
            Debug.LogError(Resources.Load<FacebookSettings>("FacebookSettings"));
        }
        if (Button("TestPurchase"))
        {
            Debug.LogError("on click TestPurchase");
            var dictionary = new Dictionary<string, object> (); 
            dictionary["mygame_packagename"] = "mygame_packagename";
            // The 50 is passed as the purchase amount and "iap" as the currency argument.
            FB.LogPurchase(50, "iap", dictionary);
        }
    }

    /// <summary>
    /// Sends one app event; the parameter dictionary exists only when value is non-null, so a null
    /// value sends the event with null parameters.
    /// </summary>
    public void logEvent(string logEvent, float valueToSum, string value)
    {
        Dictionary<string, object> dictionary = null;

        if (value != null)
        {
            dictionary = new Dictionary<string, object>();
            dictionary["testKey"] = "testValue";
            dictionary["testData"] = value;
        }
        FB.LogAppEvent(logEvent,
                            valueToSum,
                            dictionary);
    }
    // Update is called once per frame
    void Update()
    {
    }
    private void OnApplicationPause(bool pauseStatus)
    {
    }
}
