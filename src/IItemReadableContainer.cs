/// <summary>
/// Exposes an Inventory for reading; AssemblerInstance returns the same object as IItemContainer.
/// </summary>
public interface IItemReadableContainer
{
    Inventory InventoryReadable { get; }
}
