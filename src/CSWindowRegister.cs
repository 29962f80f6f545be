/*
 * Hands UIManager the two window types available from C#: the Lua bridge and the download window.
 */
using UnityEngine;

/// <summary>
/// 注册CS侧所有的FGUI窗口
/// </summary>
public class CSWindowRegister
{
    public static void Register()
    {
        var uiMgr = SingletonTemplate<UIManager>.Singleton;
        uiMgr.ReqisterWindowType(typeof(BaseWindowLuaBridge));
        uiMgr.ReqisterWindowType(typeof(CSDownloadWindow));
    }
}
