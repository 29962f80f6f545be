// Stand-in for LeanTween (a tweening library): delayed calls that run in frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	public int uniqueId;
	internal float left;
	internal Action<object> act;
}

public static class LeanTween
{
	static int next;
	static List<LTDescr> calls = new();
	static LeanTween() => Engine.Tick += Update;

	public static LTDescr delayedCall(float delayTime, Action callback) => delayedCall(delayTime, _ => callback());
	public static LTDescr delayedCall(float delayTime, Action<object> callback)
	{
		var d = new LTDescr { uniqueId = ++next, left = delayTime, act = callback };
		calls.Add(d);
		return d;
	}
	// Unknown or finished ids are ignored.
	public static void cancel(int uniqueId) => calls.RemoveAll(d => d.uniqueId == uniqueId);

	// A callback may cancel or add calls.
	static void Update()
	{
		foreach (var d in calls.ToArray())
		{
			if (!calls.Contains(d) || (d.left -= Time.deltaTime) > 1e-4f) continue;
			calls.Remove(d);
			try { d.act(null); } catch (Exception e) { Debug.LogError(e); }
		}
	}
}
