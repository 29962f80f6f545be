/*
 * Forwards a window's lifecycle to a Lua table. OnInit fetches the table for scriptName from
 * ScriptManager and caches its OnInit, OnShown, OnHide, OnClose and HandleMessage functions. Each
 * later override calls its cached function only when that function is not null.
 */
using System;
using XLua;

/// <summary>
/// lua和c#的窗口桥接，用于lua侧的调用
/// </summary>

public class BaseWindowLuaBridge : BaseWindow
{
    public string scriptName;
    private Action<BaseWindowLuaBridge> onInitFunc;
    private Action onShownFunc;
    private Action onHideFunc;
    private Action onCloseFunc;
    private Action<int, object> onHandMsgFunc;
    private LuaTable table;

    public BaseWindowLuaBridge(string scptName) : base(scptName)
    {
        // The same name picks the Lua window in OnInit.
        scriptName = scptName;
    }

    public void SetView(string package, string resName)
    {
        // Sets contentPane to a page that UIManager builds from the package and resource names.
        contentPane = SingletonTemplate<UIManager>.Singleton.CreateUIPage(package, resName);
    }

    protected override void OnInit()
    {
        // On a null table the error is logged and base.OnInit is skipped, so every callback stays
        // null and later events do nothing.
        table =  SingletonTemplate<ScriptManager>.Singleton.CallLuaNewWindowFunc(scriptName);
        if(table == null)
        {
            UnityEngine.Debug.LogError("lua ui 窗口返回错误：" + scriptName);
            return;
        }
        onInitFunc = table.Get<Action<BaseWindowLuaBridge>>("OnInit");
        onShownFunc = table.Get<Action>("OnShown");
        onHideFunc = table.Get<Action>("OnHide");
        onCloseFunc = table.Get<Action>("OnClose");
        onHandMsgFunc = table.Get<Action<int, object>>("HandleMessage");
        if (onInitFunc != null)
        {
            // Lua receives the bridge itself, and this call finishes before base.OnInit runs.
            onInitFunc(this);
        }
        base.OnInit();
    }

    protected override void OnShown()
    {
        if (onShownFunc != null)
        {
            onShownFunc();
        }
    }

    protected override void OnHide()
    {
        if (onHideFunc != null)
        {
            onHideFunc();
        }
    }

    public override void HandleMessage(int msgId, object para)
    {
        if (onHandMsgFunc != null)
        {
            onHandMsgFunc(msgId, para);
        }
    }

    protected override void OnClose()
    {
        if (onCloseFunc != null)
        {
            onCloseFunc();
        }
    }
}
