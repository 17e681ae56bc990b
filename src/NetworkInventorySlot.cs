/// <summary>One change to the quantity in one inventory slot.</summary>
public struct NetworkInventorySlot
{
    public int quantityChange;
    public int slotIndex;

    public NetworkInventorySlot(int quantityChange, int slotIndex)
    {
        this.quantityChange = quantityChange;
        this.slotIndex = slotIndex;
    }
}
