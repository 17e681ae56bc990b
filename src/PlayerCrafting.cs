/*
 * Per-player crafting state: a queue of resource counts, a timer and scanned resource ids. The
 * cheat adds the uniqueId of every database resource; the set drops duplicates, so repeating it
 * changes nothing.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class PlayerCrafting : MonoBehaviour
{
    public QueuedCraftable.ResCount[] craftingQueue;
    public float _curTimer;
    public readonly HashSet<int> scannedResources = new HashSet<int>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetNewCraftingQueue(QueuedCraftable.ResCount[] newQueue)
    {
        // Stores the caller's array itself, so later edits to it show here.
        craftingQueue = newQueue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GiveEveryInfoScanCheat()
    {
        foreach (var resource in FilterManager.Instance.resourceDatabase.resources)
        {
            scannedResources.Add(resource.uniqueId);
        }
    }
}
