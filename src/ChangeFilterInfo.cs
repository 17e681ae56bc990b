/*
 * Applies a filter change on each client and holds the assembler clean-up used to work out
 * inventory deltas. ClearInvalidAssemblerInventoryForReassignment finds the first recipe that
 * produces a target resource, then runs CheckAssemblerInventorySlot on the last two slots. That
 * call builds an allow list and hands it to RemoveResourcesFromInventory.
 * RemoveResourcesFromInventory records each removed stack and its negative delta, and clears the
 * slot unless peekOnly is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mirror;
using SaveState;
using UnityEngine;
using static SaveState.InventorySaveInfo;

[System.Serializable]
public class ChangeFilterInfo : NetworkActionInfo
{
    public uint machineID;
    public MachineTypeEnum machineType;
    public int filterID;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        var machineInst = MachineManager.instance.GetMachine(machineID);
        if (machineInst == null)
        {
            return;
        }

        if (machineType != machineInst.GetMachineType())
        {
            Debug.LogError($"mismatch in machine type expectation: machine {machineID} is of type {machineInst.GetMachineType()}, but the info expects {machineType}");
        }

        // Only conveyors are handled. The filter is set on the ConveyorConfigurable component
        // without the unlock check that ChangeFilterAction.ProcessOnHost applies.
        if (machineType == MachineTypeEnum.Conveyor) {
            var con = machineInst.GetMachineInstanceRef().machine.GetComponent<ConveyorConfigurable>();
            if (con != null)
            {
                var filterManager = FilterManager.Instance;
                con.SetFilterResource(filterManager.resourceDatabase.GetResourceById(filterID));
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public (List<ResourceStackSaveInfo>, MachineInventoryChange) ClearInvalidAssemblerInventoryForReassignment(ref AssemblerInstance assembler, int newSchematicResId, bool peekOnly = false)
    {
        var inventory = ((IItemReadableContainer)assembler).InventoryReadable;
        var itemsRemoved = new List<ResourceStackSaveInfo>();
        var deltas = new List<NetworkInventorySlot>();

        // An empty inventory yields an empty removal list and a change with no deltas, still
        // tagged with the machine id.
        if (!inventory.mainSlots.HasAnyItems())
        {
            return (itemsRemoved, new MachineInventoryChange(assembler.GetMachineID(), ConveyorInstance.CONVEYOR_INVENTORY, deltas));
        }

        var filterManager = FilterManager.Instance;
        // Id 0 means no target resource, so newSchematic stays null and every filled slot checked
        // below is removed.
        var resource = newSchematicResId == 0
            ? null
            : filterManager.resourceDatabase.GetResourceById(newSchematicResId);

        SchematicsRecipeData newSchematic = null;
        if (resource)
        {
            // Takes the first recipe in GameplayData order that has a result equal to the
            // resource; later matches are ignored, and no match leaves newSchematic null.
            foreach (var schematic in GameplayData.Instance.Recipes)
            {
                var isGood = false;
                foreach (var result in schematic.RecipeResults)
                {
                    if (result.result == resource)
                    {
                        isGood = true;
                        break;
                    }
                }

                if (!isGood)
                {
                    continue;
                }

                newSchematic = schematic;

                break;
            }
        }

        var slotCount = inventory.mainSlots.SlotCount;
        // Indices are counted from the end: with SlotCount 5 the crafted-output slot is 3 and the
        // schematic slot is 4. The order of the two checks sets the order of the deltas.
        int filledIndex = slotCount - 2;
        int schematicIndex = slotCount - 1;
        // Revert crafting if necessary
        CheckAssemblerInventorySlot(filledIndex, newSchematic, ref assembler, ref itemsRemoved, peekOnly, deltas);
        // Check schematic
        CheckAssemblerInventorySlot(schematicIndex, newSchematic, ref assembler, ref itemsRemoved, peekOnly, deltas);

        return (itemsRemoved, new MachineInventoryChange(assembler.GetMachineID(), ConveyorInstance.CONVEYOR_INVENTORY, deltas));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CheckAssemblerInventorySlot(int index, SchematicsRecipeData newSchematic, ref AssemblerInstance assembler, ref List<ResourceStackSaveInfo> itemsRemoved, bool peekOnly, List<NetworkInventorySlot> deltas)
    {
        ItemSlotSO itemSlot;
        var inventory = ((IItemContainer)assembler).Inventory;
        // A slot that TryGetValue does not return is skipped without adding anything.
        if (inventory.mainSlots.TryGetValue(index, out itemSlot))
        {
            var validFilledResourceTypes = new List<int>();
            var validFuelResourceTypes = new List<int>();

            // With no schematic both allow lists stay empty, so any non-empty slot that is checked
            // gets removed.
            if (newSchematic != null)
            {
                if (index == inventory.mainSlots.SlotCount - 2)
                {
                    // Checking slot containing crafted items against schematic
                    foreach (var itemResource in newSchematic.RecipeResults)
                    {
                        validFilledResourceTypes.Add(itemResource.resourceID);
                    }
                }

                if (index == inventory.mainSlots.SlotCount - 1)
                {
                    // Checking slot containing valid schematic
                    foreach (var itemResource in newSchematic.SchematicResources)
                    {
                        validFuelResourceTypes.Add(itemResource.resourceID);
                    }
                }
            }

            // The last slot is checked against the schematic's resources, and every other index
            // against the recipe results.
            if (index == inventory.mainSlots.SlotCount - 1)
            {
                // Checking fuel
                RemoveResourcesFromInventory(validFuelResourceTypes, ref inventory, itemsRemoved, peekOnly, deltas, index);
            }
            else
            {
                RemoveResourcesFromInventory(validFilledResourceTypes, ref inventory, itemsRemoved, peekOnly, deltas, index);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveResourcesFromInventory(List<int> typesToRemove, ref Inventory inventory, List<ResourceStackSaveInfo> itemsRemoved, bool peekOnly, List<NetworkInventorySlot> deltas, int slotIndex)
    {
        var itemSlots = inventory.mainSlots.GetAllItemSlots();

        // Walks all slots but acts only on slotIndex; empty slots (ResourceId 0) and allowed ids
        // are kept.
        for (var index = 0; index < itemSlots.Length; ++index)
        {
            var curItemResource = itemSlots[index];

            if (index != slotIndex || curItemResource.ResourceId == 0 || typesToRemove.Contains(curItemResource.ResourceId))
            {
                continue;
            }

            // For example, slot 3 holding resource 12 with quantity 7 and an allow list of [15]
            // adds (12, 7) to itemsRemoved. It zeroes the slot unless peeking and adds a delta of
            // -7 at index 3.
            itemsRemoved.Add(new ResourceStackSaveInfo(curItemResource.ResourceId, curItemResource.Quantity));

            if (!peekOnly)
            {
                inventory.mainSlots.SetSlot(index, 0, 0);
            }

            // The delta is appended even when peekOnly leaves the slot untouched, so a peek still
            // reports what would be removed.
            deltas.Add(new NetworkInventorySlot(-curItemResource.Quantity, index));
        }
    }

#region DEBUG
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"CustomChangeFilterInfo: Machine [ {machineID} ] New filter [ {filterID} ]";
    }
#endregion
}
