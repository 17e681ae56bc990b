/*
 * Crafting queue snapshot with the current craft timer; non-host clients copy both onto
 * GameManager's playerCrafting.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class CraftInfo : NetworkActionInfo
{
    public QueuedCraftable.ResCount[] newCraftingQueue;
    public int[] mainIngIndices;
    public float _curTimer;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        // A missing crafting component also skips the update.
        var crafting = GameManager.Instance.playerCrafting;
        // on the host, CraftAction.Process has set the sender's own crafting
        if (crafting == null || isServer)
        {
            return;
        }

        // The queue is set before the timer, the same order CraftAction.Process uses.
        crafting.SetNewCraftingQueue(newCraftingQueue);
        crafting._curTimer = _curTimer;
    }

#region DEBUG
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"CraftInfo: Queue [ {(newCraftingQueue != null ? newCraftingQueue.Length : 0)} ] timer [ {_curTimer} ]";
    }
#endregion
}
