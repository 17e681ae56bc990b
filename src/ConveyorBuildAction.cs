/*
 * Conveyor build action that reuses BuildMachineAction for inventory changes and host-side
 * resource checks, but reports zero resource usage for client prediction.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mirror;

public class ConveyorBuildAction : BuildMachineAction {
    public ConveyorBuildInfo info;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override List<NetworkInventorySlot> GetPlayerInventoryChanges()
        => GetPlayerInventoryChanges(info);

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override NetworkActionInfo GetInfo()
        => info;

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override bool ProcessOnHost(NetworkConnectionToClient sender) {
        return ProcessOnHost(info, sender);
    }

    /// <summary>
    /// Returns zero instead of machine count times resourceCostAmount, so conveyor builds never
    /// lower the predicted resource total.
    /// </summary>
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override int GetResourceUsageForValidatedMachines(NetworkBuildInfo buildInfo) {
        return 0;
    }
}
