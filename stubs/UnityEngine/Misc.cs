// Stand-in for UnityEngine (the engine): Application, PlayerPrefs, JsonUtility, Debug, Resources, assets, components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

public static class Application
{
	static string data, pers;
	public static int targetFrameRate { get; set; } = -1;
	// Default: the nearest Assets/ folder walking up from the program (the repo's shipped one).
	public static string dataPath
	{
		get
		{
			for (var d = new DirectoryInfo(AppContext.BaseDirectory); data == null && d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) data = Path.Combine(d.FullName, "Assets");
			return data;
		}
		// Settable here, unlike Unity, where dataPath is read-only.
		set => data = value;
	}
	public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
	// A fresh folder per process, removed on exit.
	public static string persistentDataPath
	{
		get
		{
			if (pers != null) return pers;
			var p = pers = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-" + Guid.NewGuid().ToString("N"))).FullName;
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(p, true); } catch (IOException) { } };
			return p;
		}
	}
	/// <summary>
	/// Sends OnApplicationQuit at once and only sets Engine.Quitting; the process and frame loop go
	/// on until the host stops them, unlike a Unity player, which exits.
	/// </summary>
	public static void Quit() { Engine.Send("OnApplicationQuit"); Engine.Quitting = true; }
}

// In memory for the run.
public static class PlayerPrefs
{
	static Dictionary<string, object> d = new();
	static T Get<T>(string k, T def) => d.TryGetValue(k, out var v) && v is T t ? t : def;
	public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
	public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
	public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
	public static void SetInt(string key, int value) => d[key] = value;
	public static void SetString(string key, string value) => d[key] = value;
	public static void SetFloat(string key, float value) => d[key] = value;
	public static bool HasKey(string key) => d.ContainsKey(key);
}

public static class JsonUtility
{
	static JsonSerializerOptions o = new JsonSerializerOptions { IncludeFields = true };
	/// <summary>
	/// Fills public fields and public properties through System.Text.Json, unlike Unity's
	/// JsonUtility, which fills public and [SerializeField] fields but never properties; here
	/// private [SerializeField] fields stay unset.
	/// </summary>
	public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, o);
}

public static class Debug
{
	/// <summary>
	/// Writes to standard output; warnings and errors get only a text prefix, unlike Unity, which
	/// logs them at their own level with a stack trace.
	/// </summary>
	public static void Log(object message) => Console.WriteLine(message ?? "Null");
	public static void LogWarning(object message) => Log("Warning: " + (message ?? "Null"));
	public static void LogError(object message) => Log("Error: " + (message ?? "Null"));
}

public static class Resources
{
	static Dictionary<string, Object> cache = new();
	public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
	public static Object Load(string path) => Load(path, typeof(Object));

	// The file Resources/<path>.<any extension> under dataPath; the same object while it lives.
	public static Object Load(string path, Type t)
	{
		string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? ""), n = Path.GetFileName(path);
		var f = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == n) : null;
		if (f == null) return null;
		// Files are not decoded: a .png or .jpg gives a Texture2D with width and height 0, an
		// audio file an empty AudioClip, and a .prefab an empty GameObject with only a Transform.
		var k = Path.GetExtension(f) switch { ".prefab" => typeof(GameObject), ".png" or ".jpg" => typeof(Texture2D), ".wav" or ".mp3" or ".ogg" => typeof(AudioClip), _ => typeof(TextAsset) };
		// When the file's kind does not fit the requested type, that type is still created, so
		// Load<Texture2D> on a .txt file gives an empty Texture2D, unlike Unity, which returns
		// null.
		if (t.IsAssignableFrom(k)) t = k;
		if (cache.TryGetValue(f + t, out var o) && o) return o;
		o = t == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(f), bytes = File.ReadAllBytes(f) }
			: t == typeof(GameObject) ? new GameObject(n, true)
			: typeof(Component).IsAssignableFrom(t) ? new GameObject(n, true).AddComponent(t)
			: (Object)Activator.CreateInstance(t, true);
		o.name = n;
		return cache[f + t] = o;
	}
}

public class TextAsset : Object
{
	public TextAsset() { }
	public TextAsset(string text) { this.text = text; bytes = Encoding.UTF8.GetBytes(text); }
	public string text { get; internal set; }
	public byte[] bytes { get; internal set; }
}
public class Texture : Object { public int width, height; }
public class Texture2D : Texture
{
	public Texture2D() { }
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}
public class Mesh : Object { }
public class AudioClip : Object { }
public class ScriptableObject : Object { }
/// <summary>
/// Settable, and 1 unless set; in Unity, length is read-only and comes from the clip's data.
/// </summary>
public class AnimationClip : Object { public float length { get; set; } = 1; }

public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

[Serializable]
public class AnimationState
{
	internal bool on;
	internal float stopAt = -1;
	public string name { get; internal set; }
	public float length { get; internal set; }
	public float speed { get; set; } = 1;
	public float normalizedTime { get; set; }
	public WrapMode wrapMode { get; set; }
}

// States by name; what plays advances in frame time (Once stops at the end, Loop wraps).
public class Animation : Behaviour, IEnumerable
{
	List<AnimationState> states = new();
	public AnimationState this[string name] => states.Find(s => s.name == name);
	public IEnumerator GetEnumerator() => states.GetEnumerator();
	public bool IsPlaying(string name) => this[name]?.on == true;
	public void AddClip(AnimationClip clip, string newName) { if (this[newName] == null) states.Add(new AnimationState { name = newName, length = clip.length }); }
	/// <summary>
	/// mode is ignored, and every other playing state stops at once, as though all states shared
	/// one layer.
	/// </summary>
	public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer) => Run(name, 0);
	// The other states play on for fadeLength, then stop.
	public void CrossFade(string name, float fadeLength = .3f, PlayMode mode = PlayMode.StopSameLayer) => Run(name, fadeLength);

	bool Run(string name, float fade)
	{
		var s = this[name];
		if (s == null) { Debug.LogWarning("No animation state " + name); return false; }
		foreach (var o in states) if (o != s && o.on) { o.stopAt = Time.time + fade; o.on = fade > 0; }
		if (!s.on) s.normalizedTime = 0;
		s.on = true; s.stopAt = -1;
		return true;
	}

	void Update()
	{
		foreach (var s in states) if (s.on)
		{
			if (s.stopAt >= 0 && Time.time >= s.stopAt) { s.on = false; continue; }
			s.normalizedTime += Time.deltaTime * s.speed / s.length;
			if (s.normalizedTime < 1) continue;
			// PingPong wraps like Loop here, instead of playing back and forth as in Unity.
			if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) s.normalizedTime %= 1;
			else if (s.wrapMode == WrapMode.ClampForever) s.normalizedTime = 1;
			else { s.on = false; s.normalizedTime = 0; }
		}
	}
}

// Records the last Play.
public class Animator : Behaviour
{
	public float speed { get; set; } = 1;
	public string stateName { get; private set; }
	public int layer { get; private set; }
	public float normalizedTime { get; private set; }
	public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
	{
		this.stateName = stateName; this.layer = layer; this.normalizedTime = normalizedTime;
	}
}

public class Collider : Component { }
public class Collision
{
	public Collider collider;
	public GameObject gameObject => collider ? collider.gameObject : null;
}
public class Renderer : Component { public int sortingOrder; }

// Records what is playing: the clip (looping or not) until Stop, and the last one-shot.
public class AudioSource : Behaviour
{
	public AudioClip clip;
	public bool loop;
	public bool isPlaying { get; private set; }
	public AudioClip lastOneShot { get; private set; }
	/// <summary>
	/// isPlaying stays true until Stop even when loop is false, unlike Unity, where a clip that
	/// does not loop stops at its end; Play with no clip leaves it false.
	/// </summary>
	public void Play() => isPlaying = clip;
	public void Stop() => isPlaying = false;
	public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
}
