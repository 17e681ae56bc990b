/*
 * Elevator repair completion action. On the host, ProcessOnHost applies the info directly through
 * ProcessOnClient and always reports success.
 */
using System.Runtime.CompilerServices;
using Mirror;

[System.Serializable]
public class CompleteRepairElevatorAction : NetworkAction
{
    public CompleteRepairElevatorInfo info;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override NetworkActionInfo GetInfo()
    {
        return info;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override bool ProcessOnHost(NetworkConnectionToClient sender)
    {
        info.ProcessOnClient();
        return true;
    }
}
