using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Static resource API for Lua (ResHelperWrap): models, effects with a reuse cache, textures, scenes
/// and sound.
/// </summary>
public static class ResHelper
{
	public delegate bool CheckAction();

	/// <summary>
	/// Holds cached objects; objects are cached only while it is set.
	/// </summary>
	public static Transform CacheParent { get; set; }

	// Cached inactive copies by asset name.
	private static readonly Dictionary<string, List<GameObject>> cache = new Dictionary<string, List<GameObject>>();
	private static bool commonLoaded;
	private static AudioSource soundSource;
	private static AudioSource bgmSource;

	public static void LoadCommon()
	{
		if (commonLoaded)
		{
			return;
		}
		commonLoaded = true;
		if (CacheParent == null)
		{
			GameObject cacheRoot = new GameObject("ResCache");
			Object.DontDestroyOnLoad(cacheRoot);
			CacheParent = cacheRoot.transform;
		}
		GameObject audio = new GameObject("ResAudio");
		Object.DontDestroyOnLoad(audio);
		soundSource = audio.AddComponent<AudioSource>();
		bgmSource = audio.AddComponent<AudioSource>();
		bgmSource.loop = true;
	}

	public static GameObject LoadModel(string path)
	{
		return ModelAssetManager.Singleton.Load(path).obj as GameObject;
	}

	/// <summary>
	/// Effects are prefabs too, kept by the model manager.
	/// </summary>
	public static GameObject LoadEffect(string path)
	{
		return LoadModel(path);
	}

	public static Texture LoadTexture(string path)
	{
		return TextureAssetManager.Singleton.Load(path).obj as Texture;
	}

	public static GameObject InstantiateModel(string path)
	{
		GameObject prefab = LoadModel(path);
		return prefab == null ? null : Object.Instantiate(prefab);
	}

	public static GameObject InstantiateEffect(string path)
	{
		if (cache.TryGetValue(path.ToLower(), out var list))
		{
			while (list.Count > 0)
			{
				GameObject go = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				if (go != null)
				{
					go.transform.SetParent(null);
					go.SetActive(true);
					return go;
				}
			}
		}
		return InstantiateModel(path);
	}

	public static void AsyncLoadModel(string url, UnityAction<Object> cb = null)
	{
		CoroutineManager.Singleton.AddCoroutine(AsyncLoad(url, cb));
	}

	private static IEnumerator AsyncLoad(string url, UnityAction<Object> cb)
	{
		yield return null;
		GameObject prefab = LoadModel(url);
		cb?.Invoke(prefab);
	}

	/// <summary>
	/// The instance is made a frame later, and only when check is null or returns true.
	/// </summary>
	public static void AsyncInstantiateModel(string resPath, CheckAction check, UnityAction<GameObject> cb)
	{
		CoroutineManager.Singleton.AddCoroutine(AsyncInstantiate(resPath, check, cb));
	}

	private static IEnumerator AsyncInstantiate(string resPath, CheckAction check, UnityAction<GameObject> cb)
	{
		yield return null;
		GameObject prefab = LoadModel(resPath);
		if (prefab != null && (check == null || check()))
		{
			GameObject go = Object.Instantiate(prefab);
			cb?.Invoke(go);
		}
	}

	public static void LoadScene(string sceneName, UnityAction<float> progressCb, UnityAction completeCb, LoadSceneMode modle)
	{
		SceneAssetManager.Singleton.LoadScene(sceneName, progressCb, completeCb, modle);
	}

	public static void PlaySound(string name)
	{
		AudioClip clip = LoadClip(name);
		if (clip != null)
		{
			soundSource.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Loops the clip as background music, replacing the one before.
	/// </summary>
	public static void PlayBGM(string name)
	{
		AudioClip clip = LoadClip(name);
		if (clip != null)
		{
			bgmSource.clip = clip;
			bgmSource.Play();
		}
	}

	public static void StopBGM()
	{
		if (bgmSource != null)
		{
			bgmSource.Stop();
		}
	}

	private static AudioClip LoadClip(string name)
	{
		LoadCommon();
		AudioClip clip = Resources.Load<AudioClip>(name);
		if (clip == null)
		{
			Debug.LogError("Sound not found: " + name);
		}
		return clip;
	}

	/// <summary>
	/// Leaves the reference null. delay (the default) destroys at the end of the frame.
	/// </summary>
	public static void DestroyGameObject(ref GameObject transformer, bool delay = true)
	{
		DestroyGameObjectNoRef(transformer, delay);
		transformer = null;
	}

	/// <summary>
	/// A copy of a model whose EffectSetting allows caching goes inactive under CacheParent for
	/// InstantiateEffect; anything else is destroyed.
	/// </summary>
	public static void DestroyGameObjectNoRef(GameObject transformer, bool delay = true)
	{
		if (transformer == null)
		{
			return;
		}
		EffectSetting setting = transformer.GetComponent<EffectSetting>();
		InstanceAssetRefHolder holder = transformer.GetComponent<InstanceAssetRefHolder>();
		if (setting != null && setting.CanCache && CacheParent != null && holder != null)
		{
			transformer.SetActive(false);
			transformer.transform.SetParent(CacheParent);
			if (!cache.TryGetValue(holder.assetName, out var list))
			{
				cache[holder.assetName] = list = new List<GameObject>();
			}
			list.Add(transformer);
		}
		else if (delay)
		{
			Object.Destroy(transformer);
		}
		else
		{
			Object.DestroyImmediate(transformer);
		}
	}

	public static void SetRenderOrder(GameObject go, int renderOrder)
	{
		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
		{
			renderer.sortingOrder = renderOrder;
		}
	}

	/// <summary>
	/// Destroys the cached objects, which releases their references, then unloads the assets no one
	/// holds.
	/// </summary>
	public static void ClearAllCache()
	{
		foreach (List<GameObject> list in cache.Values)
		{
			foreach (GameObject go in list)
			{
				if (go != null)
				{
					Object.DestroyImmediate(go);
				}
			}
		}
		cache.Clear();
		foreach (ResourceType type in new[] { ResourceType.Mesh, ResourceType.Model, ResourceType.Texture })
		{
			AssetManager.getResourceMgr(type)?.UnloadUnused();
		}
	}

	public static bool IsNull(Object go)
	{
		return go == null;
	}
}
