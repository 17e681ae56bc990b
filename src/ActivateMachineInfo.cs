/*
 * Carries a machine id to activate. ProcessOnClient runs TryActivateMachine, and only a client
 * that is not also the server reacts to a failure; on the host a failed activation is left as it
 * is.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class ActivateMachineInfo : NetworkActionInfo
{
    public uint machineId;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        bool bSuccess = TryActivateMachine();

        if (!bSuccess && !isServer )
        {
            // When client fails to activate machine, request deactivation from host
            // see ClientActionManager
            ClientActionManager.current.RequestDeactivateMachine(this);
        }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public bool TryActivateMachine()
    {
        var machineInst = MachineManager.instance.GetMachine(machineId);
        if (machineInst == null)
        {
            // Can't find the machine
            return false;
        }
        return machineInst.UIActivated();
    }

#region DEBUG
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"ActivateMachineInfo: Machine Id [ {machineId} ]";
    }
#endregion
}
