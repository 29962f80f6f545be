// Stand-in for UnityEngine (the engine): the UI, AI, Events, SceneManagement and Serialization namespaces.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.UI
{
	public class InputField : Behaviour { public string text { get; set; } = ""; }
	public class Image : Behaviour { }
}

namespace UnityEngine.AI
{
	// The navmesh is flat ground at the agent's height: while enabled with a destination it walks
	// straight to the point of the ground under or over it at speed per second.
	public class NavMeshAgent : Behaviour
	{
		Vector3 dest;
		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public bool pathPending => false;
		public bool hasPath { get; private set; }
		public float remainingDistance => hasPath ? (dest - transform.position).magnitude : 0;
		public bool SetDestination(Vector3 target) { dest = new Vector3(target.x, transform.position.y, target.z); return hasPath = true; }
		public void ResetPath() => hasPath = false;

		void Update()
		{
			if (!hasPath) return;
			if ((dest - transform.position).magnitude <= stoppingDistance) { hasPath = false; return; }
			transform.position = Vector3.MoveTowards(transform.position, dest, speed * Time.deltaTime);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded { get; internal set; }
	}

	// A scene exists when a <name>.unity file is under dataPath; loads and unloads take a few frames.
	public static class SceneManager
	{
		static List<string> loaded = new();
		public static Scene GetSceneByName(string name) => new Scene { name = name, isLoaded = loaded.Contains(name) };
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (!Directory.EnumerateFiles(Application.dataPath, Path.GetFileName(sceneName) + ".unity", SearchOption.AllDirectories).Any()) return null;
			return Engine.Op(() => { if (mode == LoadSceneMode.Single) loaded.Clear(); loaded.Remove(sceneName); loaded.Add(sceneName); });
		}
		public static AsyncOperation UnloadSceneAsync(string sceneName) => loaded.Contains(sceneName) ? Engine.Op(() => loaded.Remove(sceneName)) : null;
	}
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAsAttribute : System.Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
