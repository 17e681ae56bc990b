/*
 * Holds resources searched linearly by uniqueId; GetResourceById returns the first match, or null
 * when none matches.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class ResourceDatabase
{
    public List<ResourceInfo> resources = new List<ResourceInfo>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ResourceInfo GetResourceById(int resourceId)
    {
        return resources.Find(resource => resource.uniqueId == resourceId);
    }
}
