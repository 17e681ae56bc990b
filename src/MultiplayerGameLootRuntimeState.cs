/*
 * Tracks, on the server, how long each player has stood inside a lootable nexus, and pays out
 * points when they stay long enough. Update uses TryGetLootableNexusPlayerIsIn to find the closest
 * nexus with loot around each player and keeps a PlayerInNexusTimer per player in _playerData. It
 * raises enter and leave events that register or unregister a map listener, and calls
 * Host_PlayerLootNexus once the timer passes TimeToLootNexus. OnGameStart must create _playerData
 * before Update runs, and CopyTo duplicates it into another state of this type.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class MultiplayerGameLootRuntimeState : MultiplayerGameRuntimeState {
    /// <summary>
    /// Held by value in the dictionary, so every change must be written back with the indexer or it
    /// is lost.
    /// </summary>
    public struct PlayerInNexusTimer {
        public bool IsInNexus;
        public uint NexusInstanceId;
        public float Timer;
    }

    public System.Collections.Generic.Dictionary<uint, PlayerInNexusTimer> _playerData;
    public System.Collections.Generic.Dictionary<uint, PlayerInNexusTimer> PlayerData {
        [MethodImpl (MethodImplOptions.NoInlining)]
        get {
            return _playerData;
        }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void OnGameStart(MultiplayerGameData data, MultiplayerGameInfo info) {
        // Each game start replaces the dictionary, dropping timers from any earlier game.
        _playerData = new System.Collections.Generic.Dictionary<uint, PlayerInNexusTimer>();
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void Update(MultiplayerGameData abstractData, float dt) {

        // Clients do nothing here; all timing and looting happen on the server.
        if (isServer) {
            
            var data = (MultiplayerGameLoot) abstractData;
            var gameState = GameManager.Instance.GameState;

            var nexusInstances = GameManager.Instance.NetworkedNexusInstances;
            // Nexus ids are fetched once per update and shared by every player's lookup.
            var nexuses = GenericMachineManager.Instance.GetAllNexusesInstanceId();

            for (var i = gameState.Players.Count - 1; i >= 0; i--) {
                var player = gameState.Players [i];
                bool isInNexus = TryGetLootableNexusPlayerIsIn (player.bounds, nexuses, out var nexusInstanceRef);
                if (gameState.Players[i].team == EMultiplayerTeam.Spectator)
                    continue;
                
                // Dictionary keys are the packed PlayerID built from the player's list index.
                uint playerID = PlayerID.FromPlayerIndex(i).PackedValue;

                // A player's first update only creates a not-in-nexus entry. Entering is detected
                // on the next update, and looting time starts to build up from the update after
                // that.
                if (_playerData.TryGetValue (playerID, out var playerData)) {
                    if (isInNexus) {
                        // are we in the same Nexus as the one we stored
                        ref var nexusInst = ref nexusInstances.GetForId (playerData.NexusInstanceId);
                        // Same nexus as last time, so keep counting. With TimeToLootNexus 3 and dt
                        // 0.5, a timer of 3.0 is not enough; the loot happens at 3.5, and the
                        // timer then restarts from 0, dropping any leftover time.
                        if (playerData.IsInNexus && nexusInst.InstanceRef.Equals(nexusInstanceRef)) {

                            // we are! continue increasing our time in this Nexus and
                            // check if we have enough time to trigger a loot
                            playerData.Timer += dt;
                            if (playerData.Timer > data.TimeToLootNexus) {
                                
                                // we did enough time, loot now!
                                playerData.Timer = 0.0f;
                                
                                Host_PlayerLootNexus (data, playerID, ref nexusInst);
                            }

                            // update the info in the dict
                            _playerData [playerID] = playerData;
                            
                        } else {
                            // we are NOT in the same Nexus anymore (or we had left it), reset timer
                            var wasInNexus = playerData.IsInNexus;
                            // The timer restarts so that time spent in a previous nexus does not
                            // carry over to the new one.
                            playerData.Timer = 0.0f;
                            _playerData [playerID] = playerData;

                            // compute which Nexus we are in now
                            isInNexus = TryGetLootableNexusPlayerIsIn (player.bounds, nexuses, out nexusInstanceRef);
                            if (isInNexus) {

                                // there is one; swap our current nexus in this Nexus
                                ref var newInst = ref nexusInstances.GetForIndex (nexusInstanceRef.index);

                                // The stored id switches to the new nexus's InstanceId, looked up
                                // by the index from the lookup result.
                                playerData.NexusInstanceId = newInst.InstanceId;
                                playerData.IsInNexus = true;
                                _playerData [playerID] = playerData;

                                // A leave event fires only if the player had been recorded inside
                                // a nexus, and always before the enter event for the new one.
                                if (wasInNexus)
                                    OnPlayerLeftNexus (i, ref nexusInst);
                                OnPlayerEnterNexus (i, ref newInst);
                            }
                        }
                    } else {
                        // we aren't in a nexus. update if we were
                        playerData.Timer = 0.0f;
                        // Leaving any nexus resets the timer, and the leave event fires only on
                        // the change from inside to outside.
                        if (playerData.IsInNexus) {
                            playerData.IsInNexus = false;
                            ref var nexusInst = ref nexusInstances.GetForId (playerData.NexusInstanceId);

                            OnPlayerLeftNexus (i, ref nexusInst);
                        }
                        
                        _playerData [playerID] = playerData;
                    }
                } else {
                    // first time this player processes
                    // flag them as not in Nexus 
                    _playerData [playerID] = new PlayerInNexusTimer() {
                        NexusInstanceId = 0,
                        Timer = 0.0f,
                        IsInNexus = false
                    };
                }
            }
        }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void CopyTo(ref MultiplayerGameRuntimeState abstractState) {
        // The cast throws if the target is another runtime state type.
        var state = (MultiplayerGameLootRuntimeState) abstractState;
        // A new dictionary over struct values, so later changes to either state's timers do not
        // affect the other.
        state._playerData = new System.Collections.Generic.Dictionary<uint, PlayerInNexusTimer> (_playerData);
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public void Host_PlayerLootNexus (MultiplayerGameLoot data, uint playerID, ref NexusInstance nexusInstance) {
        if (isServer)
        {
            
            // remove the Nexus's loot and increment the player's points from it
            int lootValue = Mathf.Min (data.PointsGainedFromNexus, nexusInstance.CurrentLootAmount);
            nexusInstance.CurrentLootAmount -= lootValue;

            // If no player data matches the id, the nexus loot is still used up but no points are
            // awarded.
            GameManager.Instance
                .GetPlayerDataByRef(new PlayerID(playerID, false))
                ?.AddPointsLootNexus (lootValue, data);
            
            // if nexus has no more loot, start respawn timer

            if (nexusInstance.CurrentLootAmount == 0.0f) {
                // The respawn cooldown starts only when the loot reaches zero; partial looting
                // leaves the timer as it was.
                nexusInstance.LootRespawnCooldownTimer = data.TimeToRespawnNexusLoot;
            }

            // tell all clients
            MultiplayerGameLootNexusInfo info = new MultiplayerGameLootNexusInfo(
                nexusInstance.InstanceId,
                playerID,
                nexusInstance.LootRespawnCooldownTimer) { DepositedPoints = lootValue };

            // The info carries the points paid and the cooldown left, and PlayerLootNexus turns
            // them into a popup.
            PlayerLootNexus (info);
        }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public void PlayerLootNexus(MultiplayerGameLootNexusInfo info) {
        // No popup appears when the player tag cannot be found.
        var playerTag = GameManager.Instance.GetPlayerTagByRef(new PlayerID (info.PlayerID, false));
        if (playerTag != null) {
            
            // show a feedback UI

            var nexus = GameManager.Instance.NetworkedNexusInstances.GetForId(info.NexusInstanceId);
            // A positive remaining time adds the wait, floored to whole seconds, so 12.7 is shown
            // as 12.
            if (info.RemainingLootGenerationTime > 0.0f) {
                // won't respawn immetiately
                TextPopup.CreateFromController3D(playerTag.PlayerController,
                    (nexus.WorldPosition, nexus.InstanceRef.index),
                    "You got {0} points.\nOpportunity will be available again in {1}".FormatT(
                        info.DepositedPoints.ToString(),
                        Mathf.FloorToInt(info.RemainingLootGenerationTime)
                    ),
                    TextPopup.EPopupType.Event,
                    false
                );
            } else {
                TextPopup.CreateFromController3D(playerTag.PlayerController,
                    (nexus.WorldPosition, nexus.InstanceRef.index),
                    "You got {0} points.".FormatT(
                        info.DepositedPoints.ToString()
                    ),
                    TextPopup.EPopupType.Event,
                    false
                );
            }
        }
    }

    // tells the GameManager to open a game listener for the player
    [MethodImpl (MethodImplOptions.NoInlining)]
    public void OnPlayerEnterNexus(int playerIndex, ref NexusInstance nexusInstance) {
        if (isServer) {
            var playerData = GameManager.Instance.GetPlayerDataByIndex (playerIndex);

            // OpenData packs the team id, the player index plus one and the nexus instance id.
            FunctionListener listener = new FunctionListener();
            listener.OpenData = new Vector3Int (playerData.teamID, playerIndex + 1, Mathf.FloorToInt(nexusInstance.InstanceId));
            listener.OpenFunction = "events";
            listener.CloseFunction = "closeevent";

            // The listener is keyed by the player's NID and the nexus position, and
            // OnPlayerLeftNexus must pass the same pair to unregister it.
            GameManager.Instance.HostRegisterCurrentMapOpenFunctionListener(playerData.NID, nexusInstance.WorldPosition, listener);
        }
    }

    // tells the GameManager to close the game listener for the player
    [MethodImpl (MethodImplOptions.NoInlining)]
    public void OnPlayerLeftNexus(int playerIndex, ref NexusInstance nexusInstance) {
        if (isServer) {
            var playerData = GameManager.Instance.GetPlayerDataByIndex (playerIndex);
            GameManager.Instance.HostUnregisterCurrentMapOpenFunctionListener(playerData.NID, nexusInstance.WorldPosition);
        }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public bool TryGetLootableNexusPlayerIsIn(Bounds playerBounds, uint[] nexuses, out GenericMachineInstanceRef nexusGenericInstanceRef) {
        // remove nexuses that don't have loot
        var validatedNexuses = new System.Collections.Generic.List<uint>();
        // The first pass keeps only nexuses that still hold loot and have a non-zero InstanceId.
        for (int i = nexuses.Length - 1; i >= 0; i--) {
            var genericInstanceRef = new GenericMachineInstanceRef(nexuses[i], MachineTypeEnum.MultiplayerDropOff);
            var nexusInstanceRef = genericInstanceRef.GetMachineInstanceRef ();
            if (nexusInstanceRef.instance.CurrentLootAmount > 0 && nexusInstanceRef.instance.InstanceId != 0) {
                validatedNexuses.Add(nexuses[i]);
            }
        }

        // check if player is inside one of the nexi
        GenericMachineInstanceRef closestNexusRef = null;
        float closestDistance = Mathf.Infinity;
        
        int countNexuses = validatedNexuses.Count;
        var nexusBounds = new Bounds (Vector3.zero, Vector3.zero);
        for (var i = countNexuses - 1; i >= 0; i--) {
            var genericInstanceRef = new GenericMachineInstanceRef(validatedNexuses[i], MachineTypeEnum.MultiplayerDropOff);
            var nexusInstanceRef = genericInstanceRef.GetMachineInstanceRef ();
            var nexusInstance = nexusInstanceRef.instance;
            nexusBounds.center = nexusInstance.WorldPosition;
            // The trigger area is a cube: an extents value of 2 makes a box 4 units wide around
            // the nexus position.
            nexusBounds.extents = Vector3.one * nexusInstanceRef.TempData.GetFloat("PlayerAreaTriggerExtents");

            // approximation enough for now
            if (nexusBounds.Contains (playerBounds.center)) {
                // return the closest nexus to the player
                float thisDistance = (nexusInstance.WorldPosition - playerBounds.center).sqrMagnitude;
                // Among nexuses that contain the player's center, the one at the smallest squared
                // distance wins; squaring keeps the order of real distances without a square root.
                if (thisDistance < closestDistance)
                {
                    closestNexusRef = genericInstanceRef;
                    closestDistance = thisDistance;
                }
            }
        }

        // A distance that is still infinite means no nexus contained the player, so the out
        // reference is null and the result is false.
        if (closestDistance < Mathf.Infinity) {
            nexusGenericInstanceRef = closestNexusRef;
            return true;
        }

        nexusGenericInstanceRef = null;
        return false;
    }
}
