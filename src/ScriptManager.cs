using System;
using System.Text;
using Base;
using UnityEngine;
using XLua;

/// <summary>
/// Owns the game's Lua state. Scripts are read from Lua/&lt;name&gt;.lua through IOTools, and the game's
/// Lua starts at main.lua, whose Update, FixedUpdate and LateUpdate run each frame.
/// </summary>
public class ScriptManager : SingletonTemplate<ScriptManager>
{
    public LuaEnv luaEnv;

    public void Init()
    {
        luaEnv = new LuaEnv();
        luaEnv.AddLoader(LoadScript);
        CSWindowRegister.Register();
        try
        {
            luaEnv.DoString("require 'main'", "main");
            LuaUpdateManager.Singleton.InitLua(luaEnv.Global.Get<Action>("Update"), luaEnv.Global.Get<Action>("FixedUpdate"), luaEnv.Global.Get<Action>("LateUpdate"));
        }
        catch (Exception e)
        {
            Debug.LogError("lua main error: " + e.Message);
        }
    }

    private static string ReadScript(string scriptName)
    {
        return IOTools.ReadText("Lua/" + scriptName.Replace('.', '/') + ".lua");
    }

    private static byte[] LoadScript(ref string scriptName)
    {
        string text = ReadScript(scriptName);
        return text == null ? null : Encoding.UTF8.GetBytes(text);
    }

    /// <summary>
    /// The table the window's script returns, made anew for each window; null when there is none.
    /// </summary>
    public LuaTable CallLuaNewWindowFunc(string scriptName)
    {
        string text = ReadScript(scriptName);
        if (text == null)
        {
            return null;
        }
        try
        {
            object[] results = luaEnv.DoString(text, scriptName);
            return results.Length > 0 ? results[0] as LuaTable : null;
        }
        catch (Exception e)
        {
            Debug.LogError("lua window error: " + e.Message);
            return null;
        }
    }
}
