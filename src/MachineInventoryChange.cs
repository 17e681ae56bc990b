/*
 * Groups slot changes for one inventory of one machine. The list is kept by reference.
 */
using System.Collections.Generic;

public class MachineInventoryChange
{
    public uint machineId;
    public int inventory;
    public List<NetworkInventorySlot> changes;

    public MachineInventoryChange(uint machineId, int inventory, List<NetworkInventorySlot> changes)
    {
        this.machineId = machineId;
        this.inventory = inventory;
        this.changes = changes;
    }
}
