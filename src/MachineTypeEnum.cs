/// <summary>
/// The machine kinds that MachineInstance subclasses report through GetMachineType.
/// </summary>
public enum MachineTypeEnum
{
    Conveyor,
    Assembler,
    RepairableElevator,
    ProductionTerminal,
    ResourceGate,
    MultiplayerDropOff,
}
