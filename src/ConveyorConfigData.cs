using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class ConveyorConfigData
{
    /// <summary>Names of the resources whose conveyor filter has been unlocked.</summary>
    public static readonly HashSet<string> unlockedFilters = new HashSet<string>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool CheckFilterUnlocked(string resourceName)
    {
        return unlockedFilters.Contains(resourceName);
    }
}
