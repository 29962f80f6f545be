using UnityEngine;

/// <summary>
/// One named resource of a manager, with its reference count and its loaded object.
/// </summary>
public class Asset
{
	public readonly AssetManager manager;
	public readonly string name;
	public int refCount;
	public ResLoadingState ResState;
	public Object obj;

	public Asset(AssetManager manager, string name)
	{
		this.manager = manager;
		this.name = name;
	}

	public void AddRef()
	{
		refCount++;
	}

	public void RemoveRef()
	{
		if (refCount > 0)
		{
			refCount--;
		}
	}

	public void Load()
	{
		if (ResState != ResLoadingState.LOADSTATE_NONE)
		{
			return;
		}
		ResState = ResLoadingState.LOADSTATE_LOADING;
		obj = LoadObject();
		if (obj == null)
		{
			Debug.LogError("Asset not found: " + name);
			ResState = ResLoadingState.LOADSTATE_NONE;
			return;
		}
		ResState = ResLoadingState.LOADSTATE_LOADED;
	}

	protected virtual Object LoadObject()
	{
		return null;
	}

	public virtual void Unload()
	{
		obj = null;
		ResState = ResLoadingState.LOADSTATE_NONE;
	}
}

public class MeshAsset : Asset
{
	public MeshAsset(AssetManager manager, string name) : base(manager, name) { }

	protected override Object LoadObject()
	{
		return Resources.Load<Mesh>(name);
	}
}

public class TextureAsset : Asset
{
	public TextureAsset(AssetManager manager, string name) : base(manager, name) { }

	protected override Object LoadObject()
	{
		return Resources.Load<Texture2D>(name);
	}
}

public class ModelAsset : Asset
{
	public ModelAsset(AssetManager manager, string name) : base(manager, name) { }

	/// <summary>
	/// The prefab carries a holder naming this asset, so every copy Instantiate makes holds one
	/// reference from its Awake (the prefab itself gets no messages). Resources keeps the prefab,
	/// so a reload finds the holder already there.
	/// </summary>
	protected override Object LoadObject()
	{
		GameObject prefab = Resources.Load<GameObject>(name);
		if (prefab != null && prefab.GetComponent<InstanceAssetRefHolder>() == null)
		{
			InstanceAssetRefHolder holder = prefab.AddComponent<InstanceAssetRefHolder>();
			holder.resType = ResourceType.Model;
			holder.assetName = name;
		}
		return prefab;
	}
}
