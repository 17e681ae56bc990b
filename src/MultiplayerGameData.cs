using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Base settings asset for a multiplayer game mode. It decides when a lobby may start and when a
/// running game ends. Each subclass supplies its runtime state, creation check, shot handling and
/// the actual win rule through CanEnd_Implementation.
/// </summary>
public abstract class MultiplayerGameData : UniqueIdScriptableObject {
    [Header("General Settings")]
    [Tooltip ("How the game is called (shown to players)")]
    public string DisplayName; // used in lobby list ui
    [Tooltip ("How long to wait in the Ready state before starting or cancelling the game")]
    public float ReadyStateDuration; // how long readystate lasts
    [Tooltip ("Once everyone is ready, or enough players are ready and Ready State Duration has passed, this is the countdown before the game starts")]
    public float StartGameCountdown;
    [Tooltip ("How long (in seconds) before the game automatically ends.\nDoesn't do anything if left at 0.")]
    public int MaxGameDuration;
    [Tooltip ("Whether one player can start this game alone")]
    public bool CanBePlayedAlone;

    public abstract MultiplayerGameRuntimeState GetRuntimeState();

    public abstract bool CanCreateGame (out string errorMessage);
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CanStartGame(float timer, int readyPlayers, int totalPlayersCount) {
        // Solo-capable modes need one player and others need two. For example, with 3 players, 2
        // ready, timer 10 and ReadyStateDuration 10, a non-solo mode can start even though one
        // player is not ready.
        int minPlayers = CanBePlayedAlone ? 1 : 2;
        // If everyone is ready the game starts at once, provided the minimum player count is met.
        return totalPlayersCount >= minPlayers && ((readyPlayers == totalPlayersCount) || (timer >= ReadyStateDuration && readyPlayers >= minPlayers));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CanEndGame(MultiplayerGameState gameState, float timer, out MultiplayerGameState.EGameResult gameResult, out EMultiplayerTeam winningTeam) {

        // With a max duration, the win rule is checked only once the timer reaches it; before that
        // the method falls through and returns false.
        if (MaxGameDuration > 0) {
            
            // this gamemode has a hardcoded max duration
            
            if (timer >= MaxGameDuration) {
                // max game duration reached
                if (CanEnd_Implementation(gameState, out var computedWinningTeam)) {
                    // determine winning team
                    winningTeam = computedWinningTeam;
                    // Only a Neutral winner becomes a Tie; any other team, None included, counts
                    // as Victory.
                    gameResult = computedWinningTeam == EMultiplayerTeam.Neutral ? MultiplayerGameState.EGameResult.Tie : MultiplayerGameState.EGameResult.Victory;
                    return true;
                } else {
                    // no one won
                    winningTeam = default;
                    gameResult = default;
                    return false;
                }
            }
        } else {
            // Without a max duration, the win rule is checked on every call.
            if (CanEnd_Implementation(gameState, out var computedWinningTeam)) {
                // determine winning team
                winningTeam = computedWinningTeam;
                gameResult = computedWinningTeam == EMultiplayerTeam.Neutral ? MultiplayerGameState.EGameResult.Tie : MultiplayerGameState.EGameResult.Victory;
                return true;
            }
        }

        // Reached while the timer is still below MaxGameDuration.
        winningTeam = default;
        gameResult = default;
        return false;
    }

    public abstract void OnShotHitPlayer (ShootInfo shootInfo, ref MultiplayerGameState.PlayerState shooter, ref MultiplayerGameState.PlayerState target);
    
    public abstract void OnShotHitObject (ShootInfo shootInfo, ref MultiplayerGameState.PlayerState shooter);

    public abstract bool CanEnd_Implementation(MultiplayerGameState gameState, out EMultiplayerTeam winningTeam);
}
