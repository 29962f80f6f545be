/*
 * Singleton registered as the SceneObject manager that loads scenes only asynchronously, through
 * LoadScene. LoadScene reuses one SceneAsset per lower-cased name and runs its load as a
 * coroutine.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneAssetManager : AssetManager
{
	private static SceneAssetManager ins;

	public static SceneAssetManager Singleton
	{
		get
		{
			if (ins == null)
			{
				ins = new SceneAssetManager();
				AddResourceMgr(ResourceType.SceneObject, ins);
			}
			return ins;
		}
	}

	protected override Asset getOrCreateResourceRefObj(string name)
	{
		string key = name.ToLower();
		if (!assets.TryGetValue(key, out var asset))
		{
			// The key is lower-cased, but the SceneAsset receives the name as passed, so the first
			// caller's casing is kept.
			asset = new SceneAsset(this, name);
			assets[key] = asset;
		}
		return asset;
	}

	public void LoadScene(string name, UnityAction<float> onProcessUpdate, UnityAction OnComplete, LoadSceneMode mode)
	{
		SceneAsset sceneAsset = Singleton.getOrCreateResourceRefObj(name) as SceneAsset;
		// A scene that is already loaded is unloaded first, so the call loads it again.
		if (sceneAsset.ResState == ResLoadingState.LOADSTATE_LOADED)
		{
			sceneAsset.Unload();
		}
		sceneAsset.mode = mode;
		sceneAsset.AddLoadUpdateCall(onProcessUpdate);
		sceneAsset.AddAllCompleteCall(OnComplete);
		// Mode and callbacks are attached before the load coroutine is handed to CoroutineManager.
		CoroutineManager.Singleton.AddCoroutine(sceneAsset.asyncLoad());
	}

	/// <summary>
	/// Marked obsolete as an error, so direct calls fail to compile; a call through an AssetManager
	/// reference logs an error and returns null.
	/// </summary>
	[Obsolete("scene asset not support sync Load. Use  LoadScene(string name,Action<float> onProcessUpdate, Action OnComplete) instead.", true)]
	public override Asset Load(string name)
	{
		Debug.LogError("Load scene error,use LoadScene function!!");
		return null;
	}
}
