/// <summary>
/// Build result that adds a prefab id and a rotation to the shared build data.
/// </summary>
[System.Serializable]
public abstract class SimpleBuildInfo : NetworkBuildInfo
{
    public int prefabId;
    public float rotation;
}
