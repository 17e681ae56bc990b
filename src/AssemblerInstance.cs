/*
 * A machine that keeps the recipe it was built for and a four-slot inventory. Both container
 * interfaces return that same inventory object, and the machine reports itself as an Assembler.
 */
using System.Runtime.CompilerServices;

public class AssemblerInstance : MachineInstance, IItemContainer, IItemReadableContainer
{
    public SchematicsRecipeData recipe;
    public Inventory inventory = new Inventory(4);

    Inventory IItemContainer.Inventory => inventory;
    Inventory IItemReadableContainer.InventoryReadable => inventory;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override MachineTypeEnum GetMachineType()
    {
        return MachineTypeEnum.Assembler;
    }
}
