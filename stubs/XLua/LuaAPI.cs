// Stand-in for XLua's generated-wrap API (LuaAPI, Utils, RealStatePtr), over KeraLua; luaL_error returns a marker instead of a longjmp.
using System;
using KeraLua;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(RealStatePtr L);
}

namespace XLua
{
    public struct RealStatePtr
    {
        public IntPtr Ptr;
        public static implicit operator IntPtr(RealStatePtr p) => p.Ptr;
        public static implicit operator RealStatePtr(IntPtr p) => new RealStatePtr { Ptr = p };
    }

    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public class LuaCallCSharpAttribute : Attribute { }

    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL, LUA_TBOOLEAN, LUA_TLIGHTUSERDATA, LUA_TNUMBER, LUA_TSTRING, LUA_TTABLE, LUA_TFUNCTION, LUA_TUSERDATA, LUA_TTHREAD
    }

    public static class LuaAPI
    {
        static Lua S(IntPtr p) => ObjectTranslator.S(p);
        // Marker + message: the function's Lua wrapper raises it.
        public static int luaL_error(RealStatePtr L, string msg) => ObjectTranslator.Err(S(L), msg);
        public static string lua_tostring(RealStatePtr L, int idx) => S(L).ToString(idx, false);
        public static int lua_gettop(RealStatePtr L) => S(L).GetTop();
        public static bool lua_isnil(RealStatePtr L, int idx) => S(L).IsNil(idx);
        public static LuaTypes lua_type(RealStatePtr L, int idx) => (LuaTypes)(int)S(L).Type(idx);
        public static bool lua_toboolean(RealStatePtr L, int idx) => S(L).ToBoolean(idx);
        public static int xlua_tointeger(RealStatePtr L, int idx) => (int)S(L).ToNumber(idx);
        public static void lua_pushboolean(RealStatePtr L, bool b) => S(L).PushBoolean(b);
    }

    // Class table, creator, getters, setters sit at CLS_IDX..CLS_SETTER_IDX until EndClassRegister joins them.
    public static class Utils
    {
        static Lua S(IntPtr p) => ObjectTranslator.S(p);
        public const int CLS_IDX = -4, CLS_META_IDX = -3, CLS_GETTER_IDX = -2, CLS_SETTER_IDX = -1;

        // Instance members of wrapped classes: unsupported (ResHelper is static-only).
        public static void BeginObjectRegister(Type type, RealStatePtr L, ObjectTranslator translator, int a, int b, int c, int d, int e) { }

        /// <summary>
        /// The body is empty as well. In XLua this call finishes the instance metatable of the
        /// wrapped type, with its indexers and base type, so here instances of generated wrap
        /// classes get none of those members.
        /// </summary>
        public static void EndObjectRegister(Type type, RealStatePtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction a,
            LuaDLL.lua_CSFunction b, Type baseType, LuaDLL.lua_CSFunction c, LuaDLL.lua_CSFunction d) { }

        public static void BeginClassRegister(Type type, RealStatePtr L, LuaDLL.lua_CSFunction creator, int a, int b, int c)
        {
            var l = S(L);
            l.NewTable();
            PushFunc(l, creator);
            l.NewTable();
            l.NewTable();
        }

        public static void RegisterFunc(RealStatePtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            var l = S(L);
            idx = l.AbsIndex(idx);
            l.PushString(name);
            PushFunc(l, func);
            l.RawSet(idx);
        }

        public static void EndClassRegister(Type type, RealStatePtr L, ObjectTranslator translator)
        {
            var l = S(L);
            l.GetField(LuaRegistry.Index, "xlua_f");
            l.Insert(-5);
            l.Call(4, 1);
        }

        static void PushFunc(Lua l, LuaDLL.lua_CSFunction f)
        {
            l.GetField(LuaRegistry.Index, "xlua_w");
            l.PushCFunction(ObjectTranslator.Fn((s, tr) => f(s.Handle)));
            l.Call(1, 1);
        }
    }
}
