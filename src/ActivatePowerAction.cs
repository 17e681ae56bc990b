/*
 * Network action wrapper whose GetInfo hands back its ActivatePowerInfo payload for processing.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class ActivatePowerAction : NetworkAction
{
    public ActivatePowerInfo info;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override NetworkActionInfo GetInfo()
    {
        return info;
    }
}
