/*
 * Forwards this object's collision enter, stay and exit events to delegates supplied through Init,
 * passing its own GameObject along with the Collision.
 */
using System;
using UnityEngine;

public class CollisionAgent : MonoBehaviour
{
	private Action<GameObject, Collision> onEnter;

	private Action<GameObject, Collision> OnExit;

	private Action<GameObject, Collision> OnStay;

	/// <summary>
	/// Replaces all three delegates at once; any left out becomes null, which silences that event.
	/// </summary>
	public void Init(Action<GameObject, Collision> enterACT = null, Action<GameObject, Collision> stayACT = null, Action<GameObject, Collision> exitACT = null)
	{
		onEnter = enterACT;
		OnExit = exitACT;
		OnStay = stayACT;
	}

	private void OnCollisionEnter(Collision other)
	{
		if (onEnter != null)
		{
			onEnter(gameObject, other);
		}
	}

	private void OnCollisionExit(Collision other)
	{
		if (OnExit != null)
		{
			OnExit(gameObject, other);
		}
	}

	private void OnCollisionStay(Collision other)
	{
		if (OnStay != null)
		{
			OnStay(gameObject, other);
		}
	}

	/// <summary>
	/// Drops the delegates so the destroyed component stops referencing them.
	/// </summary>
	private void OnDestroy()
	{
		onEnter = null;
		OnExit = null;
		OnStay = null;
	}
}
