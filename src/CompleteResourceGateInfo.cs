/*
 * Marks a resource gate as complete by finding it by id and setting its config state to Unlocked.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class CompleteResourceGateInfo : NetworkActionInfo
{
    public uint machineId;
    public int unlockLevel;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        var machineInstance = MachineManager.instance.GetMachine(machineId);

        // An unknown id returns silently, without the log the elevator variant writes.
        if (machineInstance == null)
            return;

        var resourceGateInstance = machineInstance as ResourceGateInstance;

        MarkResourceGateComplete(ref resourceGateInstance);
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public void MarkResourceGateComplete(ref ResourceGateInstance resourceGate)
    {
        // Jumps straight to Unlocked, whereas CheatUpgradeInfo moves the gate forward one state at
        // a time.
        resourceGate.Config.CurrentState = ResourceGateConfig.EState.Unlocked;
    }

#region DEBUG
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"CompleteResourceGateInfo: Machine Id [ {machineId} ]";
    }
#endregion
}
