/*
 * A conveyor machine. Its Awake attaches a ConveyorConfigurable and stores it in the inherited
 * config field, where its filter lives.
 */
using System.Runtime.CompilerServices;

public class ConveyorInstance : MachineInstance
{
    public const int CONVEYOR_INVENTORY = 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        config = gameObject.AddComponent<ConveyorConfigurable>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override MachineTypeEnum GetMachineType()
    {
        return MachineTypeEnum.Conveyor;
    }
}
