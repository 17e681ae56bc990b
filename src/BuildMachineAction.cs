using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mirror;
using UnityEngine;

[System.Serializable]
public abstract class BuildMachineAction : NetworkAction
{
    public int resourceCostID;
    public int resourceCostAmount;
    public int recipeId;
    public bool destroyPropsOnBuild;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<NetworkInventorySlot> GetPlayerInventoryChanges(NetworkBuildInfo info)
    {
        // A cost of zero or less means no inventory change, so the result is null.
        if (resourceCostAmount > 0)
        {
            // Something is changed in the player inventory.
            return new List<NetworkInventorySlot>
            {
                new NetworkInventorySlot(resourceCostID, -resourceCostAmount)
            };
        }
        return null;
    }

    /// <summary>
    /// This method will check if the player can afford to build a machine.
    /// If it can and actuallyTake is set, it will take the resources.
    /// If it can't afford, it will return false without doing anything.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool CheckForResources(NetworkedPlayer player, bool isHost, bool cheating, bool actuallyTake = false)
    {
        int itemsRemaining = resourceCostAmount;

        bool hasEnoughResources = false;
        
        bool skipResourceCheck = false;
        
        // Cheating skips both the check and the deduction and always reports success.
        if (cheating)
        {
            hasEnoughResources = true;
            skipResourceCheck = true;
        }
        
        List<NetworkInventorySlot> playerInventoryChanges = null;
        
        // A cost of zero or less, or a cost id of -1, counts as free: the else branch returns true
        // without touching inventory.
        if (!skipResourceCheck && itemsRemaining > 0 && resourceCostID != -1)
        {
            playerInventoryChanges = new List<NetworkInventorySlot>();
            // Pass 1, check if we can afford first.
            // If player has enough resources to pay.
            var playerInventory = player.networkInventory;
            // Pass 1 walks slots from last to first and stops once the running total covers the
            // cost. Example: cost 10 with matching slots of 4 then 7 from the back. The 4 is
            // counted, then 7 >= 6 finishes.
            for (var index = playerInventory.mainSlots.SlotCount - 1;
                 index >= 0 && !hasEnoughResources;
                 --index)
            {
                var itemSlot = playerInventory.mainSlots.GetSlot(index);
                if (itemSlot.ResourceId == resourceCostID)
                {
                    // Use this resource!
                    var value = itemSlot.Quantity;
                    if (value >= itemsRemaining)
                    {
                        value = itemsRemaining;
                        hasEnoughResources = true;
                    }
        
                    itemsRemaining -= value;
                }
            }

            // Pass 2, if we can afford, decrement resources in inventory.
            if (hasEnoughResources && actuallyTake)
            {
                // Pass 1 consumed the count, so reset it. Pass 2 walks the same order so it takes
                // from the slots that were counted.
                itemsRemaining = resourceCostAmount;
                for (var index = playerInventory.mainSlots.SlotCount - 1;
                     index >= 0 && itemsRemaining > 0;
                     --index)
                {
                    var itemSlot = playerInventory.mainSlots.GetSlot(index);
                    if (itemSlot.ResourceId == resourceCostID)
                    {
                        // Use this resource!
                        var value = Mathf.Min(itemsRemaining, itemSlot.Quantity);
        
                        itemsRemaining -= value;
        
                        // Each change is a negative quantity for a slot index. In the example
                        // above this gives -4 and then -6.
                        playerInventoryChanges.Add(new NetworkInventorySlot(-value, index));
                    }
                }
        
                // Change NetworkedPlayer resources.
                if (isHost)
                {
                    playerInventory.GetResources(playerInventoryChanges);
                }
                else
                {
                    // OR check GameManager.PlayerManager for NetworkConnection.
                    NetworkClient.connection.Send(new NetMessageTransmitResources(playerInventoryChanges));
                }
        
            }
        }
        else
        {
            hasEnoughResources = true;
        }
        return hasEnoughResources;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ProcessOnHost(NetworkBuildInfo info, NetworkConnectionToClient sender)
    {
        /// If the machine is valid, we need to validate again on host side.
        return CheckForResources(info.networkedPlayer, info.isServer, info.isCheating, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int GetResourceUsageForValidatedMachines(NetworkBuildInfo info)
    {
        // Returns the amount of resources for client prediction.
        return GetNumValidMachineIDs(info) * resourceCostAmount;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetNumValidMachineIDs(NetworkBuildInfo info)
    {
        // A null id array counts as zero machines.
        if (info.machineIDs == null)
        {
            return 0;
        }

        return info.machineIDs.Length;
    }
}
