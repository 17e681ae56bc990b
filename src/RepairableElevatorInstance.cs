/*
 * Machine instance for a repairable elevator: it owns its own config and reports the
 * RepairableElevator type.
 */
using System.Runtime.CompilerServices;

public class RepairableElevatorInstance : MachineInstance
{
    public RepairableElevatorConfig Config = new RepairableElevatorConfig();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override MachineTypeEnum GetMachineType()
    {
        return MachineTypeEnum.RepairableElevator;
    }
}
