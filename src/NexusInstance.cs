/*
 * Struct for one loot drop-off point: id, loot amounts, position and respawn countdown, with
 * InstanceRef tagging the id as MultiplayerDropOff. Being a struct, UpdateLootRespawn changes only
 * the copy it is called on.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public struct NexusInstance
{
    public uint InstanceId;
    public int LootAmount;
    public int CurrentLootAmount;
    public float LootRespawnCooldownTimer;
    public Vector3 WorldPosition;

    public GenericMachineInstanceRef InstanceRef
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => new GenericMachineInstanceRef(InstanceId, MachineTypeEnum.MultiplayerDropOff);
    }

    /// <summary>Counts the respawn timer down; at zero the nexus has its full loot again.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLootRespawn(float dt)
    {
        if (LootRespawnCooldownTimer <= 0.0f)
        {
            return;
        }
        // Overshoot is clamped: a timer of 0.5 with dt 0.75 drops to -0.25, is set to 0, and
        // CurrentLootAmount refills to LootAmount.
        LootRespawnCooldownTimer -= dt;
        if (LootRespawnCooldownTimer <= 0.0f)
        {
            LootRespawnCooldownTimer = 0.0f;
            CurrentLootAmount = LootAmount;
        }
    }
}
