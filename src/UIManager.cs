using System;
using System.Collections.Generic;
using Base;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Loads FairyGUI packages (UI/&lt;package&gt;.txt through IOTools) and opens, closes and messages the
/// registered windows by name.
/// </summary>
public class UIManager : SingletonTemplate<UIManager>
{
    private Dictionary<string, Type> windowTypes = new Dictionary<string, Type>();
    private Dictionary<string, BaseWindow> windows = new Dictionary<string, BaseWindow>();

    public void LoadPackage(string package)
    {
        UIPackage.AddPackage(IOTools.GetFilePath("UI/" + package + ".txt"));
    }

    public GComponent CreateUIPage(string package, string comName)
    {
        GObject obj = UIPackage.CreateObject(package, comName);
        return obj != null ? obj.asCom : null;
    }

    public void ReqisterWindowType(Type type)
    {
        windowTypes[type.Name] = type;
    }

    /// <summary>
    /// A registered window type of that name, else (when the bridge is registered) a Lua window
    /// of the script of that name. A window already open is not made again.
    /// </summary>
    public BaseWindow OpenWindow(string name)
    {
        BaseWindow window;
        if (!windows.TryGetValue(name, out window))
        {
            Type type;
            if (windowTypes.TryGetValue(name, out type))
            {
                window = (BaseWindow)Activator.CreateInstance(type);
            }
            else if (windowTypes.ContainsKey(typeof(BaseWindowLuaBridge).Name))
            {
                window = new BaseWindowLuaBridge(name);
            }
            else
            {
                Debug.LogError("no window type: " + name);
                return null;
            }
            windows[name] = window;
        }
        window.Show();
        return window;
    }

    public void CloseWindow(string name)
    {
        BaseWindow window;
        if (windows.TryGetValue(name, out window))
        {
            windows.Remove(name);
            window.Close();
        }
    }

    public void SendWindowMessage(string name, int msgId, object para)
    {
        BaseWindow window;
        if (windows.TryGetValue(name, out window))
        {
            window.HandleMessage(msgId, para);
        }
    }
}
