/// <summary>
/// An immutable stack whose resource id and quantity are fixed at construction.
/// </summary>
public class ItemSlotSO
{
    public readonly int ResourceId;
    public readonly int Quantity;

    public ItemSlotSO(int resourceId, int quantity)
    {
        ResourceId = resourceId;
        Quantity = quantity;
    }
}
