/*
 * Holds one reference on an assigned Asset for the component's lifetime. Awake adds the reference,
 * and OnDestroy releases it and clears the field.
 */
using UnityEngine;

public class UIImageHolder : MonoBehaviour
{
	public int seqValue;
	public Asset resourceRef;
	private bool isInit;

	private void Awake()
	{
		if (resourceRef != null)
		{
			resourceRef.AddRef();
		}
	}

	private void OnDestroy()
	{
		if (resourceRef != null)
		{
			resourceRef.RemoveRef();
			resourceRef = null;
		}
	}
}
