/// <summary>
/// Singleton that registers itself as the Mesh manager on first access and creates MeshAsset
/// entries keyed by lower-cased name, so names differing only in case share one entry.
/// </summary>
public class MeshAssetManager : AssetManager
{
	private static MeshAssetManager ins;

	public static MeshAssetManager Singleton
	{
		get
		{
			if (ins == null)
			{
				ins = new MeshAssetManager();
				AddResourceMgr(ResourceType.Mesh, ins);
			}
			return ins;
		}
	}

	protected override Asset getOrCreateResourceRefObj(string name)
	{
		string key = name.ToLower();
		if (!assets.TryGetValue(key, out var asset))
		{
			asset = new MeshAsset(this, key);
			assets[key] = asset;
		}
		return asset;
	}
}
