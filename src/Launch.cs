/*
 * Bootstraps the application and is exposed to Lua through XLua. On Start it initialises
 * analytics, sets the frame rate, attaches four manager components to its own GameObject, calls
 * the Init methods of IOTools, BigNumber and ScriptManager, and keeps the object alive across
 * scene loads. It also relays application pause, quit and focus events to delegates that other
 * code registers, and hands input handling to InputManager every frame.
 */
using System;
using Base;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using XLua;

[XLua.LuaCallCSharp]
public class Launch : MonoBehaviour
{
    static Launch instance;

    public static Launch Singleton => instance;

    // 以下先设置为临时的
    
    Action<bool> applicationPauseAction = (b) => { };
    /// <summary>
    /// Each event delegate starts as a lambda that Unregister never removes, so the fields stay
    /// non-null and the OnApplication handlers invoke them without a null check; removing an action
    /// that was never added does nothing.
    /// </summary>
    Action applicationExit = () => { Debug.Log("app exit!"); };
    Action<bool> applicationFocus = (b) => { Debug.Log("app focus:" + b); };


    void Start()
    {
        // Analytics starts before instance is assigned, so Singleton is still null during that
        // call.
        InitSdk();
        instance = this;
        Application.targetFrameRate = 45;
        gameObject.AddComponent<CoroutineManager>();
        gameObject.AddComponent<LuaSocketManager>();
        gameObject.AddComponent<RTManager>();
        gameObject.AddComponent<LuaUpdateManager>();

        IOTools.Init();
        BigNumber.Init();
        ScriptManager.Singleton.Init();
        DontDestroyOnLoad(this.gameObject);
    }

    void InitSdk()
    {
        AnalyticsManager.Init();
    }

    void Update()
    {
        InputManager.Singleton.HandleInput(Time.deltaTime);
    }

    public void RegisterApplicationPauseAct(Action<bool> act)
    {
        applicationPauseAction += act;
    }

    public void UnRegisterApplicationPauseAct(Action<bool> act)
    {
        applicationPauseAction -= act;
    }

    public void RegisterApplicationQuitAct(Action act)
    {
        applicationExit += act;
    }

    public void UnRegisterApplicationQuitAct(Action act)
    {
        applicationExit -= act;
    }

    public void RegisterApplicationFocusAct(Action<bool> act)
    {
        applicationFocus += act;
    }

    public void UnRegisterApplicationFocusAct(Action<bool> act)
    {
        applicationFocus -= act;
    }
    
    void OnApplicationPause(bool pause)
    {
        applicationPauseAction(pause);
    }

    void OnApplicationQuit()
    {
        applicationExit();
    }

    void OnApplicationFocus(bool focus)
    {
        applicationFocus(focus);
    }

    public string GetPlatform()
    {
        // Returns the constant "android" whatever platform is actually running.
        return "android";
    }
}
