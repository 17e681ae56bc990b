/*
 * Loot Nexus game mode: players score by looting nexuses and steal points by shooting each other.
 * A game can be created only when the world has a nexus, and MultiplayerGameLootRuntimeState
 * handles live tracking. The game ends when a player meets PointsToWin or, in solo-capable setups,
 * when a single leader emerges.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[CreateAssetMenu(menuName = "Defines/Multiplayer Games/Loot Nexus")]
public class MultiplayerGameLoot : MultiplayerGameData {

    [Header("Game Specific Settings")]
    [Tooltip ("How many points are needed to win")]
    public int PointsToWin;

    [Header("Nexuses")]
    [Tooltip ("How many points do players get from Nexuses after standing in them for long enough")]
    public int PointsGainedFromNexus;
    [Tooltip ("How long (in seconds) do players need to stand inside Nexuses to grab their points")]
    public float TimeToLootNexus;
    [Tooltip ("How long (in seconds) does it take for a Nexus to respawn its loot")]
    public float TimeToRespawnNexusLoot;

    [Header("PVP")]
    [Tooltip ("How many points do players steal when shooting one another with the laser gun")]
    public int PointsStolenShooting;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override MultiplayerGameRuntimeState GetRuntimeState() {
        return new MultiplayerGameLootRuntimeState();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool CanCreateGame(out string errorMessage) {
        
        // Creation fails with a player-facing message while the world has no nexus.
        if (GameplayData.Instance.allNexuses.Count == 0) {
            errorMessage = "To create this gamemode, you need to place down at least one nexus in your world.";
            return false;
        }

        errorMessage = null;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool CanEnd_Implementation(MultiplayerGameState gameState, out EMultiplayerTeam winningTeam) {
        // only one team left alive
        bool hasAlivePlayer = false;

        int numberOfPlayersWithHighestPoints = 0;
        int highestPoints = 0;
        int highestPointsPlayerId = -1;
        
        // Scans from the last index down. A strictly higher score takes the lead and a tie raises
        // the count, so with scores [4, 4] the leader is index 1 and the count is 2.
        for (var i = gameState.Players.Count - 1; i >= 0; i--) {
            var player = gameState.Players[i];
            if (player.team != EMultiplayerTeam.Spectator) {
                hasAlivePlayer = true;
                if (player.teamData.PointsLootNexus > highestPoints) {
                    highestPoints = player.teamData.PointsLootNexus;
                    highestPointsPlayerId = i;
                    numberOfPlayersWithHighestPoints = 1;
                } else if (player.teamData.PointsLootNexus == highestPoints)
                    numberOfPlayersWithHighestPoints++;
            }
        }

        if (hasAlivePlayer) {

            // only one player left can win
            if (numberOfPlayersWithHighestPoints <= 1 && highestPointsPlayerId >= 0 && CanBePlayedAlone) {
                var bestPlayer = gameState.Players[highestPointsPlayerId];
                if (PointsToWin <= 0 || bestPlayer.teamData.PointsLootNexus >= PointsToWin) {
                    winningTeam = bestPlayer.team;
                    return true;
                }
            }

            // another player reached the objective based win condition
            if (PointsToWin > 0) {
                // Ties do not block this branch: with scores [4, 4] and PointsToWin 4, the team of
                // index 1 wins.
                if (highestPoints >= PointsToWin) {
                    winningTeam = gameState.Players[highestPointsPlayerId].team;
                    return true;
                }
            }
        }

        winningTeam = EMultiplayerTeam.None;
        // With no non-spectator players the game ends with team None; otherwise it keeps running.
        return !hasAlivePlayer;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnShotHitPlayer(ShootInfo shootInfo, ref MultiplayerGameState.PlayerState shooter, ref MultiplayerGameState.PlayerState target) {
        if (PointsStolenShooting > 0 && target.teamData.PointsLootNexus > 0) {
            // steal PointsStolenShooting from target
            var pointsStolen = Mathf.Min (PointsStolenShooting, target.teamData.PointsLootNexus);
            target.teamData.RemovePointsLootNexus (pointsStolen);
            // The shooter's gain uses the active game data from MultiplayerGameManager rather than
            // this asset.
            shooter.teamData.AddPointsLootNexus (pointsStolen, MultiplayerGameManager.Instance.GetMultiplayerGameData<MultiplayerGameLoot>());
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnShotHitObject(ShootInfo shootInfo, ref MultiplayerGameState.PlayerState shooter) {
        // do nothing
    }
}
