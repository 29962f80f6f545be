// Stand-in for UnityEngine (the engine): objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	internal bool dead;
	string n;
	public string name { get => this is Component c ? c.gameObject.name : n; set { if (this is Component c) c.gameObject.name = value; else n = value; } }

	// A destroyed Object equals null, as in Unity.
	public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.dead) && (b is null || b.dead);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !(o is null) && !o.dead;
	public override bool Equals(object o) => base.Equals(o);
	public override int GetHashCode() => base.GetHashCode();
	public override string ToString() => dead ? "null" : name + " (" + GetType().FullName + ")";

	public static void Destroy(Object o, float t = 0) { if (o) Engine.doomed.Add((o, Time.time + t)); }
	public static void DestroyImmediate(Object o) => Engine.Kill(o);
	/// <summary>
	/// Does nothing; no scenes are loaded here for an object to survive.
	/// </summary>
	public static void DontDestroyOnLoad(Object o) { }

	// A copy of a GameObject (or a component's GameObject) with its children and components; the
	// components are MemberwiseClone'd, references into the copied tree are remapped, copies get Awake.
	public static T Instantiate<T>(T original, Transform parent = null) where T : Object
	{
		Object o = original;
		if (!(o is GameObject || o is Component)) { var c = (Object)o.MemberwiseClone(); c.name += "(Clone)"; return (T)c; }
		var s = o as GameObject ?? ((Component)o).gameObject;
		var m = new Dictionary<Object, Object>();
		var g = Copy(s, parent, m);
		if (parent is null) g.transform.localPosition = s.transform.position;
		foreach (var c in m.Values.OfType<Component>()) if (!(c is Transform)) Fields(c, m, 0);
		g.name = s.name + "(Clone)";
		g.Wake();
		return (T)m[o];
	}

	static GameObject Copy(GameObject s, Transform p, Dictionary<Object, Object> m)
	{
		var g = new GameObject(s.name) { active = s.active };
		m[s] = g; m[s.transform] = g.transform;
		g.transform.localPosition = s.transform.localPosition;
		g.transform.Link(p);
		foreach (var c in s.comps) if (!(c is Transform))
		{
			// MemberwiseClone copies every field, private and [NonSerialized] ones too, unlike
			// Unity, which copies only serialised fields and leaves the rest at their initial
			// values.
			var k = (Component)c.MemberwiseClone();
			k.woke = false;
			if (k is Behaviour b) b.started = false;
			m[c] = g.Attach(k);
		}
		foreach (var k in s.transform.kids) Copy(k.gameObject, g.transform, m);
		return g;
	}

	const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", F);

	static void Fields(object c, Dictionary<Object, Object> m, int d)
	{
		for (var t = c.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
			foreach (var f in t.GetFields(F)) f.SetValue(c, Map(f.GetValue(c), m, d));
	}

	// Lists, arrays and [Serializable] classes are copied (as Unity serialises them); Objects remapped.
	static object Map(object v, Dictionary<Object, Object> m, int d)
	{
		if (v is Object o) return m.TryGetValue(o, out var n) ? n : o;
		if (v == null || d > 9 || v is string || v is Delegate) return v;
		var t = v.GetType();
		if (v is IList l && (t.IsArray || t.IsGenericType))
		{
			var r = t.IsArray ? Array.CreateInstance(t.GetElementType(), l.Count) : (IList)Activator.CreateInstance(t);
			for (int i = 0; i < l.Count; i++) if (t.IsArray) r[i] = Map(l[i], m, d + 1); else r.Add(Map(l[i], m, d + 1));
			return r;
		}
		// Structs and library classes such as Dictionary are returned as they are, so Object
		// references inside them still point into the original tree, unlike Unity's copy of
		// serialisable structs.
		if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return v;
		var c = clone.Invoke(v, null);
		Fields(c, m, d + 1);
		return c;
	}
}

public class GameObject : Object
{
	internal List<Component> comps = new();
	internal bool asset, active = true;
	public Transform transform { get; }

	public GameObject() : this("New Game Object") { }
	public GameObject(string name) : this(name, false) { }
	internal GameObject(string name, bool asset) { this.name = name; this.asset = asset; transform = (Transform)Attach(new Transform()); }

	public bool activeSelf => active;
	public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
	/// <summary>
	/// Here no OnEnable or OnDisable is ever called, unlike Unity; activating only runs Awake on
	/// components that never woke.
	/// </summary>
	public void SetActive(bool v) { active = v; Wake(); }

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type t) { var c = Attach((Component)Activator.CreateInstance(t, true)); Wake(); return c; }
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
	public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive); return l.ToArray(); }
	void Collect<T>(List<T> l, bool all)
	{
		if (!all && !activeInHierarchy) return;
		l.AddRange(comps.OfType<T>());
		foreach (var k in transform.kids) k.gameObject.Collect(l, all);
	}

	// Calls the method (private too) on each MonoBehaviour that has it.
	public void SendMessage(string methodName, object value = null)
	{
		// A message with no receiver is ignored here, unlike Unity's default, which logs an error
		// when no component has the method.
		if (activeInHierarchy) foreach (var c in comps.ToArray()) if (c is MonoBehaviour && !c.dead) Engine.Call(c, methodName, value);
	}

	internal Component Attach(Component c)
	{
		c.gameObject = this;
		comps.Add(c);
		if (!asset && c is Behaviour b) Engine.all.Add(b);
		return c;
	}

	// Awake for every component not yet woken, once the object is active in the scene.
	internal void Wake()
	{
		if (asset || dead || !activeInHierarchy) return;
		foreach (var c in comps.ToArray()) if (!c.woke && !c.dead) { c.woke = true; Engine.Call(c, "Awake"); }
		foreach (var k in transform.kids.ToArray()) k.gameObject.Wake();
	}
}

public class Component : Object
{
	internal bool woke;
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
}

public class Transform : Component
{
	internal List<Transform> kids = new();
	Transform p;
	public Vector3 localPosition { get; set; }
	public Vector3 position { get => p is null ? localPosition : p.position + localPosition; set => localPosition = p is null ? value : value - p.position; }
	public Transform parent { get => p; set => SetParent(value); }
	public Transform GetChild(int i) => kids[i];
	/// <summary>
	/// Only a translation: transforms here have no rotation or scale.
	/// </summary>
	public Matrix4x4 localToWorldMatrix => Matrix4x4.Translate(position);

	public void SetParent(Transform t, bool worldPositionStays = true)
	{
		var w = position;
		Link(t);
		if (worldPositionStays) position = w;
		gameObject.Wake();
	}

	internal void Link(Transform t) { p?.kids.Remove(this); p = t; t?.kids.Add(this); }
}

public class Behaviour : Component
{
	internal bool started;
	/// <summary>
	/// Here toggling calls no OnEnable or OnDisable; a disabled behaviour only misses Start and the
	/// frame messages.
	/// </summary>
	public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
	// Runs at once up to the first yield, then from the frame loop.
	public Coroutine StartCoroutine(IEnumerator routine)
	{
		if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started: " + name + " is inactive"); return null; }
		var c = new Coroutine { owner = this, frame = Time.frameCount };
		c.stack.Push(routine);
		if (Engine.Step(c)) Engine.cos.Add(c);
		return c;
	}
}

public class YieldInstruction { }
public class Coroutine : YieldInstruction
{
	internal Stack<IEnumerator> stack = new();
	internal object wait;
	internal MonoBehaviour owner;
	internal int frame;
	internal bool done;
}
public class AsyncOperation : YieldInstruction
{
	internal Action done;
	public bool isDone { get; private set; }
	public float progress { get; private set; }

	// One step per frame: 0.3, 0.6, 0.9, then done.
	internal bool Advance()
	{
		if ((progress += .3f) < 1) return true;
		progress = 1;
		isDone = true;
		done();
		return false;
	}
}

public class HideInInspector : Attribute { }
public class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
