/*
 * A fixed-size array of immutable stacks. A change replaces a slot's stack object instead of
 * editing it, and every slot starts at resource 0 with quantity 0.
 */
using System;
using System.Runtime.CompilerServices;

/// <summary>A fixed number of item slots.</summary>
public class InventorySlots
{
    readonly ItemSlotSO[] slots;

    public InventorySlots(int slotCount)
    {
        slots = new ItemSlotSO[slotCount];
        for (var i = 0; i < slotCount; i++)
        {
            slots[i] = new ItemSlotSO(0, 0);
        }
    }

    public int SlotCount => slots.Length;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ItemSlotSO GetSlot(int index)
    {
        // This has no bounds check, so an index outside 0..SlotCount-1 throws. TryGetValue is the
        // checked form.
        return slots[index];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool TryGetValue(int index, out ItemSlotSO slot)
    {
        slot = index >= 0 && index < slots.Length ? slots[index] : null;
        return slot != null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ItemSlotSO[] GetAllItemSlots()
    {
        // Returns the internal array itself, so writing into it changes the slots.
        return slots;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasAnyItems()
    {
        return Array.Exists(slots, slot => slot.Quantity > 0);
    }

    /// <summary>Puts a new stack in the slot; an empty stack holds no resource.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSlot(int index, int resourceId, int quantity)
    {
        // For example, SetSlot(0, 1, 0) stores (0, 0) and SetSlot(0, 1, -2) stores (0, -2).
        slots[index] = new ItemSlotSO(quantity > 0 ? resourceId : 0, quantity);
    }
}
