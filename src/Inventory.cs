/*
 * An inventory with a fixed number of main slots, changed by lists of per-slot quantity deltas.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class Inventory
{
    public InventorySlots mainSlots;

    public Inventory(int slotCount)
    {
        mainSlots = new InventorySlots(slotCount);
    }

    /// <summary>Applies each change to the quantity in its slot.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetResources(List<NetworkInventorySlot> changes)
    {
        foreach (var change in changes)
        {
            var slot = mainSlots.GetSlot(change.slotIndex);
            // Keeps the slot's resource and adds the delta. For example, 5 iron plus -4 gives 1,
            // while reaching 0 or below makes SetSlot clear the resource id.
            mainSlots.SetSlot(change.slotIndex, slot.ResourceId, slot.Quantity + change.quantityChange);
        }
    }
}
