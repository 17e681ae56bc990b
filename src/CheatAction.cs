/*
 * Cheat request wrapper; the host accepts every CheatAction by returning true without looking at
 * the info.
 */
using System.Runtime.CompilerServices;
using Mirror;

[System.Serializable]
public class CheatAction : NetworkAction
{
    public CheatInfo info;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override NetworkActionInfo GetInfo()
    {
        return info;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override bool ProcessOnHost(NetworkConnectionToClient sender)
    {
        return true;
    }
}
