// Stand-in for XLua (a Lua binding for Unity): a real Lua 5.4 state (KeraLua) with require loaders, CS.* and Lua<->C# values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using KeraLua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string msg) : base(msg) { }
    }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        internal Lua L;
        internal ObjectTranslator translator;
        internal List<CustomLoader> loaders = new();
        public LuaTable Global;

        public LuaEnv()
        {
            L = new Lua(true) { Encoding = Encoding.UTF8 };
            translator = new ObjectTranslator(this);
            ObjectTranslatorPool.Instance.map[L.Handle] = translator;
            L.NewMetaTable("xlua_om");
            L.Pop(1);
            L.LoadBuffer(Encoding.UTF8.GetBytes(ObjectTranslator.Init), "xlua");
            L.PushLightUserData(ObjectTranslator.Marker);
            foreach (var f in ObjectTranslator.Fns)
                L.PushCFunction(f);
            Call(0, ObjectTranslator.Fns.Length + 1);
            L.PushGlobalTable();
            Global = (LuaTable)translator.ToObj(L, -1);
            L.Pop(1);
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            int top = L.GetTop();
            if (L.LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName) != LuaStatus.OK)
                Fail(top);
            if (env != null)
            {
                env.Push(L);
                L.SetUpValue(-2, 1);
            }
            return Call(top, 0);
        }

        public void AddLoader(CustomLoader loader) => loaders.Add(loader);

        // pcall of the function above `top`; a Lua error becomes LuaException.
        internal object[] Call(int top, int nargs)
        {
            if (L.PCall(nargs, -1, 0) != LuaStatus.OK)
                Fail(top);
            var r = new object[L.GetTop() - top];
            for (int i = 0; i < r.Length; i++)
                r[i] = translator.ToObj(L, top + 1 + i);
            L.SetTop(top);
            return r;
        }

        void Fail(int top)
        {
            string m = L.ToString(-1, false) ?? "lua error";
            L.SetTop(top);
            throw new LuaException(m);
        }

        /// <summary>
        /// This closes the state whatever is still bound to it. XLua's Dispose instead throws
        /// InvalidOperationException while C# delegates made from Lua functions are still alive.
        /// Delegates cached by Cast here would be left holding a LuaEnv whose L is null.
        /// </summary>
        public void Dispose()
        {
            ObjectTranslatorPool.Instance.map.Remove(L.Handle);
            L.Close();
            L = null;
        }
    }

    public abstract class LuaBase
    {
        internal LuaEnv env;
        internal int reference;

        internal void Push(Lua l) => l.RawGetInteger(LuaRegistry.Index, reference);
    }

    public class LuaTable : LuaBase
    {
        public T Get<T>(string key)
        {
            var l = env.L;
            int top = l.GetTop();
            l.GetField(LuaRegistry.Index, "xlua_g");
            Push(l);
            l.PushString(key);
            return (T)ObjectTranslator.Conv(env.Call(top, 2).FirstOrDefault(), typeof(T));
        }
    }

    public class LuaFunction : LuaBase
    {
        static Dictionary<Type, Func<LuaFunction, Delegate>> factories = new();
        Dictionary<Type, Delegate> delegates = new();

        public object[] Call(params object[] args)
        {
            var l = env.L;
            int top = l.GetTop();
            Push(l);
            foreach (var a in args ?? new object[] { null })
                env.translator.Push(l, a);
            return env.Call(top, l.GetTop() - top - 1);
        }

        public static object Ret(object[] r, Type t) => ObjectTranslator.Conv(r.FirstOrDefault(), t);

        // One delegate per (function, type), so `-=` with the same Lua function removes it.
        public Delegate Cast(Type t)
        {
            if (delegates.TryGetValue(t, out var d))
                return d;
            if (!factories.TryGetValue(t, out var make))
            {
                var inv = t.GetMethod("Invoke");
                var f = Expression.Parameter(typeof(LuaFunction));
                var ps = inv.GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
                Expression body = Expression.Call(f, typeof(LuaFunction).GetMethod("Call"),
                    Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
                if (inv.ReturnType != typeof(void))
                    body = Expression.Convert(Expression.Call(typeof(LuaFunction).GetMethod("Ret"), body, Expression.Constant(inv.ReturnType)), inv.ReturnType);
                factories[t] = make = Expression.Lambda<Func<LuaFunction, Delegate>>(Expression.Lambda(t, body, ps), f).Compile();
            }
            return delegates[t] = make(this);
        }
    }
}
