/*
 * Build action wrapper whose GetInfo hands back its BuildWithRecipeInfo payload; resource checks
 * come from BuildMachineAction.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class BuildWithRecipeAction : BuildMachineAction
{
    public BuildWithRecipeInfo info;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override NetworkActionInfo GetInfo()
    {
        return info;
    }
}
