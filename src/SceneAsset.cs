/*
 * Loads a scene asynchronously, reporting progress to registered calls each frame, then running
 * the completion calls once; Unload also unloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneAsset : Asset
{
	public LoadSceneMode mode;
	private readonly List<UnityAction<float>> updateCalls = new List<UnityAction<float>>();
	private readonly List<UnityAction> completeCalls = new List<UnityAction>();

	public SceneAsset(AssetManager manager, string name) : base(manager, name) { }

	public void AddLoadUpdateCall(UnityAction<float> call)
	{
		if (call != null)
		{
			updateCalls.Add(call);
		}
	}

	public void AddAllCompleteCall(UnityAction call)
	{
		if (call != null)
		{
			completeCalls.Add(call);
		}
	}

	/// <summary>
	/// Reports the progress every frame until the scene is loaded, then runs the complete calls once.
	/// </summary>
	public IEnumerator asyncLoad()
	{
		ResState = ResLoadingState.LOADSTATE_LOADING;
		AsyncOperation op = SceneManager.LoadSceneAsync(name, mode);
		// A null operation means the scene was not found; the state goes back to none.
		if (op == null)
		{
			Debug.LogError("Scene not found: " + name);
			ResState = ResLoadingState.LOADSTATE_NONE;
			yield break;
		}
		while (!op.isDone)
		{
			// The list is copied so a callback can change it mid-loop.
			foreach (UnityAction<float> call in updateCalls.ToArray())
			{
				call(op.progress);
			}
			yield return null;
		}
		// The loop exits on isDone without reporting, so each update call gets a final 1.
		foreach (UnityAction<float> call in updateCalls.ToArray())
		{
			call(1f);
		}
		UnityAction[] calls = completeCalls.ToArray();
		// Both lists are cleared before the complete calls run, so calls added during completion
		// stay for the next load.
		updateCalls.Clear();
		completeCalls.Clear();
		foreach (UnityAction call in calls)
		{
			call();
		}
		ResState = ResLoadingState.LOADSTATE_LOADED;
	}

	public override void Unload()
	{
		SceneManager.UnloadSceneAsync(name);
		base.Unload();
	}
}
