/*
 * Restores power through PowerManager once every listed machine id resolves. ProcessOnClient on a
 * non-host client passes a failed attempt to ClientActionManager.RequestDeactivatePower.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class ActivatePowerInfo : NetworkActionInfo
{
    public uint[] machineIDs;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        bool bSuccess = ActivatePower();

        if (!bSuccess && !isServer )
        {
            ClientActionManager.current.RequestDeactivatePower(this);
        }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public bool ActivatePower()
    {
        var powerNodeSystem = PowerManager.Instance;
        if (powerNodeSystem == null)
        {
            return false;
        }

        // A null or empty id list skips validation. Otherwise one missing machine aborts before
        // anything is powered: ids [4, 9] with 9 unknown returns false.
        if (machineIDs != null && machineIDs.Length > 0)
        {
            foreach (var machineID in machineIDs)
            {
                var machine = MachineManager.instance.GetMachine(machineID);
                if (machine == null)
                {
                    return false;
                }
            }
        }

        // Activates all power, not just the listed machines; the ids only decide whether this
        // runs.
        powerNodeSystem.UIActivateAllPower();
        return true;
    }

#region DEBUG
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"ActivatePowerInfo: Num Machines with power restore : [ { ( machineIDs != null ? machineIDs.Length : 0 ) } ]";
    }
#endregion
}
