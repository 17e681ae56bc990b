/// <summary>
/// Something that exposes an Inventory; AssemblerInstance returns its own.
/// </summary>
public interface IItemContainer
{
    Inventory Inventory { get; }
}
