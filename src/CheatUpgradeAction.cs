/*
 * Cheat upgrade request wrapper; ProcessOnHost returns true without looking at the info it
 * carries.
 */
using System.Runtime.CompilerServices;
using Mirror;

public class CheatUpgradeAction : NetworkAction
{
    public CheatUpgradeInfo info;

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
