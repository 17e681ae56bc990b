/*
 * Sets a conveyor's filter resource over the network. SendSetFilterNetworkAction builds the
 * request for the local player. ProcessOnHost checks the machine, the filter resource and its
 * unlock state before applying the filter. GetMachineInventoryChanges reports inventory deltas for
 * conveyor-typed machines that carry an assembler component.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mirror;
using UnityEngine;

[System.Serializable]
public class ChangeFilterAction : NetworkAction
{
    public ChangeFilterInfo info;

    /// <summary>
    /// No player inventory cost is attached to a filter change.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override List<NetworkInventorySlot> GetPlayerInventoryChanges()
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Dictionary<uint, MachineInventoryChange> GetMachineInventoryChanges()
    {
        var machinesInventoryChanges = new Dictionary<uint, MachineInventoryChange>();
        var machineInst = MachineManager.instance.GetMachine(info.machineID);

        // Only conveyor-typed requests produce an entry; for any other type the dictionary comes
        // back empty.
        if (info.machineType == MachineTypeEnum.Conveyor) {
            GetAssemblerChanges (machineInst, machinesInventoryChanges);
        }

        return machinesInventoryChanges;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetAssemblerChanges (IMachineInstanceRef machine, Dictionary<uint, MachineInventoryChange> machinesInventoryChanges)
    {
        // Null-conditional access leaves assembler null when the machine lookup failed, and the
        // Unity truthiness check then returns without touching the dictionary.
        var assembler = machine?.GetMachineInstanceRef().machine.GetComponent<AssemblerInstance>();
        if (!assembler) return;
        var inventory = ((IItemContainer)assembler).Inventory;
        // Passing -1 with peekOnly false means the clearing pass really empties mismatched slots
        // while it computes the delta, so calling this changes the assembler inventory.
        if (inventory.mainSlots.HasAnyItems())
        {
            // Something is changed in the conveyor inventory.
            machinesInventoryChanges[info.machineID] = info.ClearInvalidAssemblerInventoryForReassignment(ref assembler, -1, false).Item2;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override NetworkActionInfo GetInfo()
    {
        return info;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool ProcessOnHost(NetworkConnectionToClient sender)
    {
        var machId = info.machineID;
        var machineManager = MachineManager.instance;

        var machineInst = machineManager.GetMachine(machId);

        if (machineInst == null)
        {
            Debug.LogError($"machine id {machId} does not exist");
            return false;
        }

        // A type mismatch is only logged; processing continues with the machine found by id.
        if (info.machineType != machineInst.GetMachineType())
        {
            Debug.LogError($"mismatch in machine type expectation: machine {machId} is of type {machineInst.GetMachineType()}, but the info expects {info.machineType}");
        }

        var con = machineInst.GetMachineInstanceRef ().instance.config;

        if (con != null)
        {
            var filterManager = FilterManager.Instance;
            var resource = filterManager.resourceDatabase.GetResourceById(info.filterID);
            // An unknown filter id rejects the action, and an existing resource is applied only
            // when CheckFilterUnlocked accepts its name.
            if (!resource) return false;
            if (ConveyorConfigData.CheckFilterUnlocked(resource.resourceName))
            {
                con.SetFilterResource (resource);

                return true;
            }
        }

        // Also reached when the machine has no config, so the host reports failure.
        return false;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public static void SendSetFilterNetworkAction(
        GenericMachineInstanceRef machineInstanceRef,
        int filterId) {
        // Apply to host and others.
        var messageInfo = new ChangeFilterInfo
        {
            machineID = machineInstanceRef.machineId,
            machineType = machineInstanceRef.machineType,
            filterID = filterId,
        };

        // Stamps the local player's netId and PlayerID network id as the provider of the action.
        ClientActionManager.current.SendNetworkAction(new ChangeFilterAction
        {
            providerNetId = PlayerController.LocalInstance.netId,
            providerIndex = PlayerController.LocalInstance.playerID.NetworkID,
            info = messageInfo,
        });
    }
}
