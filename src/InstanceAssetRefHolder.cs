/*
 * Keeps one reference on the named asset for this instance's lifetime. Awake adds it through the
 * manager registered for resType, and OnDestroy removes it, looking up the manager again if Awake
 * found none.
 */
using UnityEngine;

public class InstanceAssetRefHolder : MonoBehaviour
{
	public ResourceType resType;
	public string assetName = string.Empty;
	private AssetManager resMgr;

	private void Awake()
	{
		resMgr = AssetManager.getResourceMgr(resType);
		if (resMgr != null)
		{
			resMgr.addRef(assetName);
		}
	}

	private void OnDestroy()
	{
		if (resMgr == null)
		{
			resMgr = AssetManager.getResourceMgr(resType);
		}
		if (resMgr != null)
		{
			resMgr.RemoveRef(assetName);
		}
	}

	public void Reset()
	{
	}
}
