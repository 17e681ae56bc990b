using System.Runtime.CompilerServices;
using UnityEngine;

public static class Navigation
{
    public static GameObject selected;

    /// <summary>Selects the object as keyboard navigation would.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SelectLikeKeyboard(GameObject target)
    {
        selected = target;
    }
}
