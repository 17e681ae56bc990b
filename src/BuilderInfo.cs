/// <summary>
/// Kinds of builder: none, or built from recipes.
/// </summary>
public static class BuilderInfo
{
    public enum BuilderType
    {
        None,
        Recipes,
    }
}
