/*
 * Recipe asset listing result resources and schematic resources; each entry's resourceID reads its
 * result's uniqueId, so an entry with a null result throws NullReferenceException.
 */
using System.Collections.Generic;

public class SchematicsRecipeData : UniqueIdScriptableObject
{
    public class ResourceAmount
    {
        public ResourceInfo result;
        public int resourceID => result.uniqueId;
    }

    public List<ResourceAmount> RecipeResults = new List<ResourceAmount>();
    public List<ResourceAmount> SchematicResources = new List<ResourceAmount>();
}
