/// <summary>
/// A resource asset: the uniqueId inherited from its base, plus a name.
/// </summary>
public class ResourceInfo : UniqueIdScriptableObject
{
    public string resourceName;
}
