// Stand-in for UnityEngine (the engine): the frame loop, messages, Time and Input. Engine is stand-in-only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	public static event Action Tick;
	public static bool Quitting;
	internal static List<Behaviour> all = new();
	internal static List<Coroutine> cos = new();
	internal static List<(Object o, float t)> doomed = new();
	internal static List<AsyncOperation> ops = new();
	static HashSet<KeyCode> pressed = new();
	internal static HashSet<KeyCode> down = new();
	static Dictionary<(Type, string), MethodInfo> cache = new();

	public static void Frame()
	{
		// Time moves by a fixed step per frame, unlike Unity, which measures real elapsed time;
		// targetFrameRate 60 gives about 0.0167 s, and the default of -1 gives 1/30.
		float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
		Time.deltaTime = dt; Time.time += dt; Time.realtimeSinceStartup += dt; Time.frameCount++;
		down = pressed; pressed = new HashSet<KeyCode>();
		try { Tick?.Invoke(); } catch (Exception e) { Debug.LogError(e); }
		foreach (var o in ops.ToArray()) if (!o.Advance()) ops.Remove(o);
		var l = all.ToArray();
		foreach (var b in l) if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
		// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or more
		// times on its own fixed timestep.
		Pass(l, "FixedUpdate");
		Pass(l, "Update");
		foreach (var c in cos.ToArray())
			if (c.owner.dead || !c.owner.gameObject.activeInHierarchy || c.frame != Time.frameCount && !Step(c)) cos.Remove(c);
		Pass(l, "LateUpdate");
		Pass(l, "OnRenderObject");
		Pass(l, "OnGUI");
		foreach (var d in doomed.ToArray()) if (d.t <= Time.time) { doomed.Remove(d); Kill(d.o); }
	}

	// A host message (OnApplicationFocus / OnApplicationPause / OnApplicationQuit) to every behaviour.
	public static void Send(string message, object arg = null)
	{
		foreach (var b in all.ToArray()) if (b.woke && !b.dead) Call(b, message, arg);
	}

	public static void PressKey(KeyCode key) => pressed.Add(key);

	static bool Live(Behaviour b) => !b.dead && b.woke && b.enabled && b.gameObject.activeInHierarchy;
	static void Pass(Behaviour[] l, string m) { foreach (var b in l) if (Live(b)) Call(b, m); }

	// Calls a message (any access, base classes too); an exception is logged and the frame goes on.
	internal static void Call(Component c, string m, object arg = null)
	{
		var t = c.GetType();
		if (!cache.TryGetValue((t, m), out var mi))
		{
			for (var x = t; mi == null && x != typeof(Component); x = x.BaseType)
				mi = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(k => k.Name == m && k.GetParameters().Length < 2);
			cache[(t, m)] = mi;
		}
		if (mi == null) return;
		try
		{
			var r = mi.Invoke(c, mi.GetParameters().Length > 0 ? new[] { arg } : null);
			if (r is System.Collections.IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
		}
		catch (Exception e) { Debug.LogError(e is TargetInvocationException ? e.InnerException : e); }
	}

	// Runs a coroutine until it waits; false when it has ended.
	internal static bool Step(Coroutine c)
	{
		while (c.stack.Count > 0)
		{
			var w = c.wait;
			if (w is AsyncOperation op && !op.isDone || w is Coroutine k && !k.done) return true;
			c.wait = null;
			var e = c.stack.Peek();
			try
			{
				if (!e.MoveNext()) { c.stack.Pop(); continue; }
			}
			catch (Exception x) { Debug.LogError(x); break; }
			if (e.Current is System.Collections.IEnumerator n) c.stack.Push(n);
			else { c.wait = e.Current; return true; }
		}
		c.done = true;
		return false;
	}

	internal static AsyncOperation Op(Action done) { var o = new AsyncOperation { done = done }; ops.Add(o); return o; }

	// OnDestroy, then gone; a GameObject takes its children and components with it.
	internal static void Kill(Object o)
	{
		if (o is null || o.dead) return;
		if (o is GameObject g)
		{
			foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
			foreach (var c in g.comps.ToArray()) Kill(c);
			g.transform.Link(null);
		}
		else if (o is Component c)
		{
			if (c.woke) Call(c, "OnDestroy");
			c.gameObject.comps.Remove(c);
			if (c is Behaviour b) all.Remove(b);
			cos.RemoveAll(x => x.owner == c);
		}
		o.dead = true;
	}
}

public static class Time
{
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
	public static float realtimeSinceStartup { get; internal set; }
	public static int frameCount { get; internal set; }
}

public static class Input
{
	public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
}

public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }
