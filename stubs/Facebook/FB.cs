// Stand-in for the Facebook SDK (analytics, sign-in): FB records and logs the events it gets.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public record FBEvent(string name, float? value, string currency, Dictionary<string, object> parameters);

    public static class FB
    {
        public static bool IsInitialized;
        public static List<FBEvent> events = new List<FBEvent>();

        public static void Init() { IsInitialized = true; Record(new FBEvent("Init", null, null, null)); }
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) => Record(new FBEvent(logEvent, valueToSum, null, parameters));
        public static void LogPurchase(float amount, string currency = null, Dictionary<string, object> parameters = null) => Record(new FBEvent("Purchase", amount, currency, parameters));

        static void Record(FBEvent e)
        {
            events.Add(e);
            Debug.Log("FB " + e);
        }
    }
}

namespace Facebook.Unity.Settings
{
    public class FacebookSettings : ScriptableObject { }
}

namespace Facebook.Unity.Example
{
    public class ConsoleBase : MonoBehaviour
    {
        static List<string> clicks = new List<string>();
        // Stand-in only: the host clicks a button; the next Button(label) in an OnGUI pass consumes it.
        public static void Click(string label) => clicks.Add(label);
        protected bool Button(string label) => clicks.Remove(label);
    }
}
