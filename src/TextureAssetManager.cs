/// <summary>
/// Singleton that registers itself as the Texture manager on first access and creates TextureAsset
/// entries keyed by lower-cased name, so names differing only in case share one entry.
/// </summary>
public class TextureAssetManager : AssetManager
{
	private static TextureAssetManager ins;

	public static TextureAssetManager Singleton
	{
		get
		{
			if (ins == null)
			{
				ins = new TextureAssetManager();
				AddResourceMgr(ResourceType.Texture, ins);
			}
			return ins;
		}
	}

	protected override Asset getOrCreateResourceRefObj(string name)
	{
		string key = name.ToLower();
		if (!assets.TryGetValue(key, out var asset))
		{
			asset = new TextureAsset(this, key);
			assets[key] = asset;
		}
		return asset;
	}
}
