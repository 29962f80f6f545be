using System.IO;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the launch scene, sends the host's messages and runs the frames.
/// Arguments, both optional: a data folder that replaces the shipped Assets/, and the frame count.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Application.dataPath = Path.GetFullPath(args[0]);
        }
        int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
        StartScene();
        for (int i = 0; i < frames && !Engine.Quitting; i++)
        {
            Engine.Frame();
        }
        if (!Engine.Quitting)
        {
            Engine.Send("OnApplicationQuit");
        }
    }

    /// <summary>
    /// The launch scene, as the scene file sets it up: Launch, and the ad manager with its fields.
    /// </summary>
    public static void StartScene()
    {
        new GameObject("Launch").AddComponent<Launch>();
        GameObject ads = new GameObject("AdSdkManager");
        ads.SetActive(false);
        AdSdkManager adSdkManager = ads.AddComponent<AdSdkManager>();
        adSdkManager.IsEnableUse = true;
        adSdkManager.adPlacementAsset = LoadConfig("ad_placement.json");
        adSdkManager.adIdConfigAsset = LoadConfig("ad_id_config.json");
        ads.SetActive(true);
        Engine.Send("OnApplicationFocus", true);
    }

    static TextAsset LoadConfig(string name)
    {
        string text = AdSdkGroup.FileTool.loadConfigFile(name);
        return text == null ? null : new TextAsset(text);
    }
}
