/// <summary>
/// Singleton that registers itself as the Model manager on first access and creates ModelAsset
/// entries keyed by lower-cased name, so names differing only in case share one entry.
/// </summary>
public class ModelAssetManager : AssetManager
{
	private static ModelAssetManager ins;

	public static ModelAssetManager Singleton
	{
		get
		{
			if (ins == null)
			{
				ins = new ModelAssetManager();
				AddResourceMgr(ResourceType.Model, ins);
			}
			return ins;
		}
	}

	protected override Asset getOrCreateResourceRefObj(string name)
	{
		string key = name.ToLower();
		if (!assets.TryGetValue(key, out var asset))
		{
			assets[key] = asset = new ModelAsset(this, key);
		}
		return asset;
	}
}
