/// <summary>
/// Lowercased keys make names that differ only in case share one MeshAsset.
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
				// Registered under ResourceType.Mesh only on first access of this property.
				AddResourceMgr(ResourceType.Mesh, ins);
			}
			return ins;
		}
	}

	protected override Asset getOrCreateResourceRefObj(string name)
	{
		string text = name.ToLower();
		if (!assets.TryGetValue(text, out var value))
		{
			value = new MeshAsset(this, text);
			assets[text] = value;
		}
		return value;
	}
}
