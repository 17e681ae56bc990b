/*
 * Forces a machine's progression by cheat. On each client it finds the machine by id and then acts
 * by type: a repairable elevator is unlocked and activated, and a production terminal or resource
 * gate moves up by one state. Other machine types are left unchanged.
 */
using System.Runtime.CompilerServices;

public class CheatUpgradeInfo : NetworkActionInfo
{
    public uint machineId;
    public int unlockLevel;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        var machineInstance = MachineManager.instance.GetMachine(machineId);

        if (machineInstance == null)
        {
            UnityEngine.Debug.LogError($"CheatUpgradeInfo: Failed to find machine : {machineId}");
            return;
        }

        // Types not listed in the switch fall through without any change.
        switch (machineInstance.GetMachineType())
        {
            case MachineTypeEnum.RepairableElevator:
                var repairableElevatorInst = machineInstance as RepairableElevatorInstance;

                MarkRepairableElevatorComplete(ref repairableElevatorInst);
                break;
            case MachineTypeEnum.ProductionTerminal:
                var prodTerminalInstance = machineInstance as ProductionTerminalInstance;

                MarkProductionTerminalComplete(ref prodTerminalInstance);
                break;
            case MachineTypeEnum.ResourceGate:
                var resourceGateInstance = machineInstance as ResourceGateInstance;

                MarkResourceGateComplete(ref resourceGateInstance);
                break;
        }

    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public void MarkRepairableElevatorComplete(ref RepairableElevatorInstance repairableElevator)
    {
        // Sets the Unlocked state before switching the elevator on.
        repairableElevator.Config.CurrentState = RepairableElevatorConfig.EState.Unlocked;

        repairableElevator.Config.SetElevatorActive(true);
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public void MarkProductionTerminalComplete(ref ProductionTerminalInstance prodTerminal)
    {
        // Moves the state one enum step per call, so two processed infos advance it by two steps.
        prodTerminal.Config.CurrentState++;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public void MarkResourceGateComplete(ref ResourceGateInstance gateInst)
    {
        // Same single-step advance as the production terminal, applied to the gate config.
        gateInst.Config.CurrentState++;
    }

#region DEBUG
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"CheatUpgradeInfo: Machine Id [ {machineId} ] unlock Level [ {unlockLevel} ]";
    }
#endregion
}
