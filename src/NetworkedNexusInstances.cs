/*
 * Hands out a reference to nexus data by id so callers can edit it in place; an id with no index
 * (below zero) gets a reference to a reset placeholder instead.
 */
using System.Runtime.CompilerServices;

public class NetworkedNexusInstances
{
    NexusInstance none;

    /// <summary>The nexus with that id; an empty entry when there is none.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ref NexusInstance GetForId(uint instanceId)
    {
        var index = new GenericMachineInstanceRef(instanceId, MachineTypeEnum.MultiplayerDropOff).index;
        // Resetting here clears anything a previous caller wrote through the placeholder
        // reference.
        none = default;
        return ref index >= 0 ? ref GetForIndex(index) : ref none;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ref NexusInstance GetForIndex(int index)
    {
        return ref GameplayData.Instance.allNexuses[index].instance;
    }
}
