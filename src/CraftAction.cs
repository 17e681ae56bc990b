/*
 * Syncs a player's crafting queue and timer. On the host it applies the info to the sender's own
 * PlayerCrafting component.
 */
using System.Runtime.CompilerServices;
using Mirror;

[System.Serializable]
public class CraftAction : NetworkAction
{
    public bool clear;
    public int resID;
    public int amount;

    public CraftInfo info;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override NetworkActionInfo GetInfo()
    {
        return info;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool ProcessOnHost(NetworkConnectionToClient sender)
    {
        // The crafting component comes from the sender connection's player object, not the host's
        // local player, and Process always returns true.
        if (this.Process(sender.identity.gameObject.GetComponent<PlayerCrafting>()))
        {
            return true;
        }
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Process(PlayerCrafting crafting)
    {
        crafting.SetNewCraftingQueue(info.newCraftingQueue);
        crafting._curTimer = info._curTimer;
        return true;
    }

}
