/// <summary>
/// Kinds of resource that key AssetManager's registry of managers by type.
/// </summary>
public enum ResourceType
{
	Mesh,
	Model,
	Texture,
	SceneObject
}
