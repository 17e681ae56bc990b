/*
 * Marks a repairable elevator as repaired: it finds the machine by id, sets its config state to
 * Unlocked and activates the elevator.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class CompleteRepairElevatorInfo : NetworkActionInfo
{
    public uint machineId;
    public int unlockLevel;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        var machineInstance = MachineManager.instance.GetMachine(machineId);
        // A missing machine is logged and nothing changes.
        if (machineInstance == null)
        {
            UnityEngine.Debug.LogError($"CompleteRepairElevatorInfo: Failed to find machine : {machineId}");
            return;
        }

        var repairableElevatorInstance = machineInstance as RepairableElevatorInstance;

        MarkRepairableElevatorComplete(ref repairableElevatorInstance);
        
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public void MarkRepairableElevatorComplete(ref RepairableElevatorInstance repairableElevator)
    {
        // The state is set to Unlocked before SetElevatorActive(true) runs on the same config.
        repairableElevator.Config.CurrentState = RepairableElevatorConfig.EState.Unlocked;

        repairableElevator.Config.SetElevatorActive(true);
    }

#region DEBUG
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"CompleteRepairElevatorInfo: Machine Id [ {machineId} ]";
    }
#endregion
}
