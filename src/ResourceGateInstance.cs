/*
 * Machine instance for a resource gate: it owns its own config and reports the ResourceGate type.
 */
using System.Runtime.CompilerServices;

public class ResourceGateInstance : MachineInstance
{
    public ResourceGateConfig Config = new ResourceGateConfig();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override MachineTypeEnum GetMachineType()
    {
        return MachineTypeEnum.ResourceGate;
    }
}
