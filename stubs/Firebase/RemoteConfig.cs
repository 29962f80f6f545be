// Stand-in for Firebase Remote Config (a server): the console's key/values are the JSON object in persistentDataPath/firebase_remote_config.json; no file, no values.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Firebase
{
    public static class RemoteConfig
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        public static void FetchAndActivate()
        {
            string path = Path.Combine(Application.persistentDataPath, "firebase_remote_config.json");
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
        }

        // A string value as it is; an array or object as its JSON text; "" when absent.
        public static string GetString(string key)
        {
            JsonElement v;
            return values.TryGetValue(key, out v) ? v.ToString() : "";
        }
    }
}
