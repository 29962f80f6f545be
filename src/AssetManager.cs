using System.Collections.Generic;

/// <summary>
/// Base of the asset managers: assets by lowercased name, and a registry of the managers by type.
/// </summary>
public abstract class AssetManager
{
	private static readonly Dictionary<ResourceType, AssetManager> managers = new Dictionary<ResourceType, AssetManager>();
	protected Dictionary<string, Asset> assets = new Dictionary<string, Asset>();

	protected static void AddResourceMgr(ResourceType type, AssetManager mgr)
	{
		managers[type] = mgr;
	}

	/// <summary>
	/// Null for a type whose manager was never touched.
	/// </summary>
	public static AssetManager getResourceMgr(ResourceType type)
	{
		managers.TryGetValue(type, out var mgr);
		return mgr;
	}

	protected abstract Asset getOrCreateResourceRefObj(string name);

	public virtual Asset Load(string name)
	{
		Asset asset = getOrCreateResourceRefObj(name);
		asset.Load();
		return asset;
	}

	public void addRef(string name)
	{
		getOrCreateResourceRefObj(name).AddRef();
	}

	public void RemoveRef(string name)
	{
		if (assets.TryGetValue(name.ToLower(), out var asset))
		{
			asset.RemoveRef();
		}
	}

	/// <summary>
	/// Unloads every loaded asset that no one holds.
	/// </summary>
	public void UnloadUnused()
	{
		foreach (Asset asset in assets.Values)
		{
			if (asset.refCount <= 0 && asset.ResState == ResLoadingState.LOADSTATE_LOADED)
			{
				asset.Unload();
			}
		}
	}
}
