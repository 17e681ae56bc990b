/*
 * Network action wrapper whose GetInfo hands back its ActivateMachineInfo payload for processing.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class ActivateMachineAction : NetworkAction
{
    public ActivateMachineInfo info;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override NetworkActionInfo GetInfo()
    {
        return info;
    }
}
