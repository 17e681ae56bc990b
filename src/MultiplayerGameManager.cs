/*
 * Drives one game frame by frame. CreateGame validates the data, clears the timer and ready set,
 * and enters Ready. Update leaves Ready when the data allows a start, then after
 * StartGameCountdown seconds builds a fresh runtime state. While Running, each frame advances
 * every nexus's loot respawn and then the runtime state, until the data reports an end with result
 * and winning team. Before CreateGame the state is None, so Update only adds to the timer and
 * never reads the null data.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Runs a multiplayer game from its data: ready, countdown, running, ended.</summary>
public class MultiplayerGameManager : MonoBehaviour
{
    public enum EState
    {
        None,
        Ready,
        Countdown,
        Running,
        Ended,
    }

    public static MultiplayerGameManager Instance;

    public MultiplayerGameData data;
    public MultiplayerGameRuntimeState runtimeState;
    public EState State;
    public float timer;
    public readonly HashSet<int> readyPlayers = new HashSet<int>();
    public MultiplayerGameState.EGameResult Result;
    public EMultiplayerTeam WinningTeam;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public T GetMultiplayerGameData<T>() where T : MultiplayerGameData
    {
        return data as T;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CreateGame(MultiplayerGameData gameData, out string errorMessage)
    {
        // On failure, the previous game, state and ready set stay as they were.
        if (!gameData.CanCreateGame(out errorMessage))
        {
            return false;
        }
        data = gameData;
        State = EState.Ready;
        timer = 0.0f;
        readyPlayers.Clear();
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPlayerReady(int playerIndex)
    {
        readyPlayers.Add(playerIndex);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        var dt = Time.deltaTime;
        var gameState = GameManager.Instance.GameState;
        // The timer grows in every state, including Ended, and resets to 0 at each transition.
        timer += dt;
        switch (State)
        {
            case EState.Ready:
                // The ready count is the number of distinct indexes, so SetPlayerReady(0) twice
                // counts once.
                if (data.CanStartGame(timer, readyPlayers.Count, gameState.Players.Count))
                {
                    State = EState.Countdown;
                    timer = 0.0f;
                }
                break;
            case EState.Countdown:
                // For example, with a 0.5 s countdown and 0.25 s frames, the second countdown
                // frame reaches 0.5 and starts the game.
                if (timer >= data.StartGameCountdown)
                {
                    runtimeState = data.GetRuntimeState();
                    runtimeState.OnGameStart(data, new MultiplayerGameInfo());
                    State = EState.Running;
                    timer = 0.0f;
                }
                break;
            case EState.Running:
                foreach (var nexus in GameplayData.Instance.allNexuses)
                {
                    // Nexus respawns advance before the runtime state, with the same dt.
                    nexus.instance.UpdateLootRespawn(dt);
                }
                runtimeState.Update(data, dt);
                // Result and WinningTeam are written by this check on every running frame, not
                // only when the game ends.
                if (data.CanEndGame(gameState, timer, out Result, out WinningTeam))
                {
                    State = EState.Ended;
                    Debug.Log($"{data.DisplayName} ended: {Result}, winning team {WinningTeam}");
                }
                break;
        }
    }

    /// <summary>A laser shot of one player hit another.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnShotHitPlayer(ShootInfo shootInfo)
    {
        // Hits during Ready or Countdown, or after the end, change nothing.
        if (State != EState.Running)
        {
            return;
        }
        var players = GameManager.Instance.GameState.Players;
        // Both indexes must be valid positions in GameState.Players.
        var shooter = players[shootInfo.shooterIndex];
        var target = players[shootInfo.targetIndex];
        data.OnShotHitPlayer(shootInfo, ref shooter, ref target);
    }
}
