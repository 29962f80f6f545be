// Stand-in for XLua's ObjectTranslator: C# objects as Lua userdata reached by reflection, Lua values as C# ones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance = new();
        internal Dictionary<IntPtr, ObjectTranslator> map = new();

        public ObjectTranslator Find(RealStatePtr L) => map[ObjectTranslator.S(L).MainThread.Handle];
    }

    public class ObjectTranslator
    {
        // C# functions never raise Lua errors (a longjmp through .NET hangs): they return marker M + message; Lua wrappers call error().
        internal const string Init = @"local M, get, set, call, new, find, reg, gc, search = ...
local R = debug.getregistry()
local function chk(m, ...) if m == M then error((...), 2) end return m, ... end
local function wrap(f) return function(...) return chk(f(...)) end end
R.xlua_c, R.xlua_r, R.xlua_w, R.xlua_g = setmetatable({}, {__mode = 'v'}), {}, wrap, function(t, k) return t[k] end
local om, mc, mk = R.xlua_om, {}
om.__index = function(o, k)
 local r, v = get(o, k, false)
 if r == M then error(v, 2) end
 if r == false then v = mc[k] or function(...) return chk(call(k, false, ...)) end mc[k] = v end
 return v
end
om.__newindex = function(o, k, v) return chk(set(o, k, v, false)) end
om.__gc = gc
om.__tostring = function(o) return o:ToString() end
local function cls(T) return setmetatable({}, {__index = function(t, k)
  local r, v = get(T, k, true)
  if r == M then error(v, 2) end
  if r == false then v = function(...) return chk(call(k, true, T, ...)) end rawset(t, k, v)
  elseif r == 2 then v = mk(v) rawset(t, k, v) end
  return v
 end,
 __newindex = function(t, k, v) return chk(set(T, k, v, true)) end,
 __call = function(t, ...) return chk(new(T, ...)) end})
end
mk = function(T) return chk(reg(T)) or cls(T) end
R.xlua_f = function(c, cr, g, s) return setmetatable(c, {__index = function(t, k) local f = g[k] if f then return f() end end,
 __newindex = function(t, k, v) local f = s[k] if f then f(v) else rawset(t, k, v) end end,
 __call = function(t, ...) return cr(...) end}) end
local function ns(p) return setmetatable({}, {__index = function(t, k)
 local n = p and p .. '.' .. k or k
 local T = chk(find(n))
 local v = T and mk(T) or ns(n)
 rawset(t, k, v)
 return v
end}) end
CS = ns()
table.insert(package.searchers, 2, wrap(search))";

        internal static readonly IntPtr Marker = (IntPtr)0x71a;
        static List<Delegate> keep = new();
        internal static readonly KeraLua.LuaFunction[] Fns = { Fn(Get), Fn(Set), Fn(CallM), Fn(New), Fn(FindType), Fn(Reg), Fn(Gc), Fn(Search) };

        LuaEnv env;
        Dictionary<int, object> objs = new();
        Dictionary<object, int> ids = new(ReferenceEqualityComparer.Instance);
        Dictionary<int, LuaBase> refs = new();
        int next;

        internal ObjectTranslator(LuaEnv e) => env = e;

        internal static Lua S(IntPtr p)
        {
            var l = Lua.FromIntPtr(p);
            l.Encoding = Encoding.UTF8;
            return l;
        }

        internal static int Err(Lua l, string msg)
        {
            l.PushLightUserData(Marker);
            l.PushString(msg);
            return 2;
        }

        // Guarded callback (exception -> marker + message), kept alive.
        internal static KeraLua.LuaFunction Fn(Func<Lua, ObjectTranslator, int> f)
        {
            KeraLua.LuaFunction d = p =>
            {
                var l = S(p);
                try { return f(l, ObjectTranslatorPool.Instance.Find(p)); }
                catch (Exception e) { return Err(l, "c# exception: " + (e is TargetInvocationException ? e.InnerException : e)); }
            };
            keep.Add(d);
            return d;
        }

        public void Push(RealStatePtr L, object o) => Push(S(L), o);

        internal void Push(Lua l, object o)
        {
            // Enums reach Lua as plain integers here, whereas XLua pushes an enum as userdata of
            // its type.
            if (o == null) l.PushNil();
            else if (o is bool b) l.PushBoolean(b);
            else if (o is string s) l.PushString(s);
            else if (o is Enum) l.PushInteger(Convert.ToInt64(o));
            else if (o is float || o is double) l.PushNumber(Convert.ToDouble(o));
            else if (o.GetType().IsPrimitive) l.PushInteger(Convert.ToInt64(o));
            else if (o is LuaBase r) r.Push(l);
            else
            {
                l.GetField(LuaRegistry.Index, "xlua_c");
                if (ids.TryGetValue(o, out int id) && l.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                if (id != 0) l.Pop(1);
                id = ++next;
                objs[id] = o;
                ids[o] = id;
                Marshal.WriteInt32(l.NewUserData(4), id);
                l.SetMetaTable("xlua_om");
                l.PushCopy(-1);
                l.RawSetInteger(-3, id);
                l.Remove(-2);
            }
        }

        static int Gc(Lua l, ObjectTranslator tr)
        {
            int id = Marshal.ReadInt32(l.ToUserData(1));
            if (tr.objs.Remove(id, out var o) && tr.ids.TryGetValue(o, out int cur) && cur == id)
                tr.ids.Remove(o);
            return 0;
        }

        internal object Obj(Lua l, int i)
        {
            var p = l.TestUserData(i, "xlua_om");
            return p == IntPtr.Zero ? null : objs.GetValueOrDefault(Marshal.ReadInt32(p));
        }

        // Lua value -> long/double, string, bool, LuaTable, LuaFunction or the userdata's object.
        internal object ToObj(Lua l, int i)
        {
            switch (l.Type(i))
            {
                case LuaType.Boolean: return l.ToBoolean(i);
                case LuaType.Number: return l.IsInteger(i) ? l.ToInteger(i) : (object)l.ToNumber(i);
                case LuaType.String: return l.ToString(i, false);
                case LuaType.UserData: return Obj(l, i);
                case LuaType.Table:
                case LuaType.Function:
                    i = l.AbsIndex(i);
                    l.GetField(LuaRegistry.Index, "xlua_r");
                    l.PushCopy(i);
                    l.RawGet(-2);
                    int r = (int)l.ToInteger(-1);
                    l.Pop(1);
                    if (r == 0)
                    {
                        l.PushCopy(i);
                        r = l.Ref(LuaRegistry.Index);
                        l.PushCopy(i);
                        l.PushInteger(r);
                        l.RawSet(-3);
                    }
                    l.Pop(1);
                    if (!refs.TryGetValue(r, out var b))
                        refs[r] = b = l.Type(i) == LuaType.Table ? new LuaTable { env = env, reference = r } : new LuaFunction { env = env, reference = r };
                    return b;
            }
            return null;
        }

        public static object Conv(object o, Type t)
        {
            if (o == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(o)) return o;
            if (o is LuaFunction f && typeof(Delegate).IsAssignableFrom(t)) return f.Cast(t);
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(o));
            return Convert.ChangeType(o, Nullable.GetUnderlyingType(t) ?? t);
        }

        internal bool Can(Lua l, int i, Type t)
        {
            object o = ToObj(l, i);
            if (o == null) return !t.IsValueType && l.Type(i) <= LuaType.Nil || Nullable.GetUnderlyingType(t) != null;
            if (t.IsInstanceOfType(o)) return true;
            if (o is long || o is double) return t.IsEnum || t.IsPrimitive && t != typeof(bool);
            return o is LuaFunction && typeof(Delegate).IsAssignableFrom(t);
        }

        public object GetObject(RealStatePtr L, int index, Type type) => Conv(ToObj(S(L), index), type);
        public void Get<T>(RealStatePtr L, int index, out T v) => v = (T)GetObject(L, index, typeof(T));
        public T GetDelegate<T>(RealStatePtr L, int index) where T : class => (T)GetObject(L, index, typeof(T));
        public bool Assignable<T>(RealStatePtr L, int index) => Can(S(L), index, typeof(T));

        static BindingFlags Flags(bool st) => BindingFlags.Public | (st ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);

        // get(target, key, static) -> false (a method) | true, value | 2, nested type | nothing
        static int Get(Lua l, ObjectTranslator tr)
        {
            bool st = l.ToBoolean(3);
            object o = tr.Obj(l, 1);
            foreach (var m in (st ? (Type)o : o.GetType()).GetMember(l.ToString(2, false), Flags(st)))
            {
                object v;
                if (m is MethodInfo) { l.PushBoolean(false); return 1; }
                if (m is Type) { l.PushInteger(2); v = m; }
                else if (m is FieldInfo f) { l.PushBoolean(true); v = f.GetValue(st ? null : o); }
                else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) { l.PushBoolean(true); v = p.GetValue(st ? null : o); }
                else continue;
                tr.Push(l, v);
                return 2;
            }
            return 0;
        }

        // set(target, key, value, static)
        static int Set(Lua l, ObjectTranslator tr)
        {
            bool st = l.ToBoolean(4);
            object o = tr.Obj(l, 1);
            string k = l.ToString(2, false);
            foreach (var m in (st ? (Type)o : o.GetType()).GetMember(k, Flags(st)))
            {
                if (m is FieldInfo f) { f.SetValue(st ? null : o, tr.GetObject(l.Handle, 3, f.FieldType)); return 0; }
                if (m is PropertyInfo p) { p.SetValue(st ? null : o, tr.GetObject(l.Handle, 3, p.PropertyType)); return 0; }
            }
            throw new MissingMemberException(o.ToString(), k);
        }

        // call(name, static, target, args...)
        static int CallM(Lua l, ObjectTranslator tr)
        {
            string k = l.ToString(1, false);
            bool st = l.ToBoolean(2);
            object o = tr.Obj(l, 3) ?? throw new ArgumentException("call " + k + " with ':'");
            var t = st ? (Type)o : o.GetType();
            return tr.Invoke(l, t.GetMember(k, MemberTypes.Method, Flags(st)).Cast<MethodBase>(), st ? null : o, 4, k);
        }

        // new(type, args...)
        static int New(Lua l, ObjectTranslator tr)
        {
            var t = (Type)tr.Obj(l, 1);
            if (t.IsValueType && l.GetTop() == 1) { tr.Push(l, Activator.CreateInstance(t)); return 1; }
            return tr.Invoke(l, t.GetConstructors(), null, 2, t.Name);
        }

        // First overload whose count and types fit; optional parameters may be left off.
        int Invoke(Lua l, IEnumerable<MethodBase> ms, object o, int first, string name)
        {
            int n = l.GetTop() - first + 1;
            foreach (var m in ms)
            {
                var ps = m.GetParameters();
                if (m.ContainsGenericParameters || n > ps.Length || ps.Skip(n).Any(p => !p.IsOptional)
                    || !Enumerable.Range(0, n).All(i => Can(l, first + i, ps[i].ParameterType))) continue;
                var a = ps.Select((p, i) => i < n ? GetObject(l.Handle, first + i, p.ParameterType) : p.DefaultValue).ToArray();
                object r = m is ConstructorInfo c ? c.Invoke(a) : m.Invoke(o, a);
                if (m is MethodInfo mi && mi.ReturnType == typeof(void)) return 0;
                Push(l, r);
                return 1;
            }
            throw new ArgumentException("invalid arguments to " + name);
        }

        static int FindType(Lua l, ObjectTranslator tr)
        {
            tr.Push(l, Find(l.ToString(1, false)));
            return 1;
        }

        static Type Find(string name) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);

        // reg(type): the class table from XLua.CSObjectWrap.<Type>Wrap.__Register, or nothing.
        static int Reg(Lua l, ObjectTranslator tr)
        {
            var t = (Type)tr.Obj(l, 1);
            var w = Find("XLua.CSObjectWrap." + t.FullName.Replace(".", "").Replace("+", "") + "Wrap");
            if (w == null) return 0;
            w.GetMethod("__Register").Invoke(null, new object[] { (RealStatePtr)l.Handle });
            return 1;
        }

        // package.searchers entry asking the AddLoader loaders.
        static int Search(Lua l, ObjectTranslator tr)
        {
            string name = l.ToString(1, false);
            foreach (var ld in tr.env.loaders)
            {
                string path = name;
                var b = ld(ref path);
                if (b == null) continue;
                if (b.Length > 2 && b[0] == 0xEF) b = b[3..]; // UTF-8 BOM
                if (l.LoadBuffer(b, "@" + path) != LuaStatus.OK) return Err(l, l.ToString(-1, false));
                l.PushString(path);
                return 2;
            }
            l.PushString("\n\tno custom loader for '" + name + "'");
            return 1;
        }
    }
}
