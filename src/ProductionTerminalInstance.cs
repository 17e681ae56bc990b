/*
 * Machine instance for a production terminal: it owns its own config and reports the
 * ProductionTerminal machine type.
 */
using System.Runtime.CompilerServices;

public class ProductionTerminalInstance : MachineInstance
{
    public ProductionTerminalConfig Config = new ProductionTerminalConfig();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override MachineTypeEnum GetMachineType()
    {
        return MachineTypeEnum.ProductionTerminal;
    }
}
