/*
 * A string-to-float dictionary; GetFloat returns 0 for a missing name, where the indexer would
 * throw.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>A machine's named values.</summary>
public class TempData : Dictionary<string, float>
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public float GetFloat(string name)
    {
        return TryGetValue(name, out var value) ? value : 0f;
    }
}
