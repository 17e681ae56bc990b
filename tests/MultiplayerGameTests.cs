/*
 * Tests for the loot-nexus multiplayer mode. They cover the manager's lifecycle from creation to
 * the end of a game, looting and refilling a nexus, copying the runtime state, and the start and
 * end rules on MultiplayerGameLoot. Loot builds the game settings, Players builds a bare game
 * state with no World, and Frames advances the engine loop in half-second steps. The world-based
 * tests read GameManager.Instance.GameState.Players, which World.Start fills.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using EState = MultiplayerGameManager.EState;
using PlayerState = MultiplayerGameState.PlayerState;

public class MultiplayerGameTests
{
    /// <summary>
    /// The defaults give 6 points per loot, 1 s to loot a nexus, 2 s for its loot to return, 3
    /// points stolen by a hit and a 5 s ready phase.
    /// </summary>
    static MultiplayerGameLoot Loot(int pointsToWin = 10) => new MultiplayerGameLoot
    {
        ReadyStateDuration = 5f, PointsToWin = pointsToWin, PointsGainedFromNexus = 6, TimeToLootNexus = 1f, TimeToRespawnNexusLoot = 2f, PointsStolenShooting = 3,
    };

    /// <summary>
    /// Only the team and PointsLootNexus are set on each player, which is all the CanEnd checks
    /// below need.
    /// </summary>
    static MultiplayerGameState Players(params (EMultiplayerTeam team, int points)[] players)
    {
        var state = new MultiplayerGameState();
        foreach (var (team, points) in players)
            state.Players.Add(new PlayerState { team = team, teamData = new PlayerData { PointsLootNexus = points } });
        return state;
    }

    /// <summary>
    /// Each frame lasts 0.5 s, so Frames(2) advances 1 s.
    /// </summary>
    static void Frames(int count)
    {
        for (var i = 0; i < count; i++) EngineLoop.Frame(0.5f);
    }

    [Fact]
    public void ManagerRunsALootNexusGameFromCreationToItsEnd()
    {
        var world = World.Start();
        var game = world.multiplayer;
        var players = GameManager.Instance.GameState.Players;
        // The nexus list is copied before it is cleared, so it can be restored after CreateGame
        // fails for lack of a nexus.
        var nexuses = new List<MachineInstanceRef<NexusInstance>>(world.gameplay.allNexuses);
        world.gameplay.allNexuses.Clear();
        Assert.False(game.CreateGame(Loot(), out var error));
        Assert.Contains("at least one nexus", error);
        world.gameplay.allNexuses.AddRange(nexuses);
        Assert.True(game.CreateGame(Loot(), out _));

        game.SetPlayerReady(0);
        Frames(1);
        Assert.Equal(EState.Ready, game.State);
        // With only player 0 ready, the game stays in Ready. Once both players are ready, two
        // frames (1 s) reach Running, well short of the 5 s ReadyStateDuration.
        game.SetPlayerReady(1);
        Frames(2);
        Assert.Equal(EState.Running, game.State);

        // Player 0 holds 2 points and a hit steals up to 3, so only 2 move to the shooter: the
        // result is (0, 2).
        players[0].teamData.PointsLootNexus = 2;
        game.OnShotHitPlayer(new ShootInfo { shooterIndex = 1, targetIndex = 0 });
        Assert.Equal((0, 2), (players[0].teamData.PointsLootNexus, players[1].teamData.PointsLootNexus));

        // Standing player 0 on the first nexus and advancing 20 frames (10 s) lets its loot reach
        // PointsToWin, and Red is expected to win.
        players[0].bounds.center = nexuses[0].instance.WorldPosition;
        Frames(20);
        Assert.Equal(EState.Ended, game.State);
        Assert.Equal((MultiplayerGameState.EGameResult.Victory, EMultiplayerTeam.Red), (game.Result, game.WinningTeam));
    }

    [Fact]
    public void PlayerStandingInANexusLootsItWhatIsLeftAndTheNexusRefills()
    {
        var world = World.Start();
        var players = GameManager.Instance.GameState.Players;
        var listeners = GameManager.Instance.openFunctionListeners;
        var nexus = world.gameplay.allNexuses[0];
        players[0].bounds.center = players[1].bounds.center = nexus.instance.WorldPosition;
        // Player 1 stands in the same nexus but as a spectator, and is expected to gain nothing.
        players[1].team = EMultiplayerTeam.Spectator;
        world.multiplayer.CreateGame(Loot(pointsToWin: 100), out _);
        world.multiplayer.SetPlayerReady(0);
        world.multiplayer.SetPlayerReady(1);
        Frames(4);
        Assert.Single(listeners);

        // One 1.5 s step loots 6 points and leaves 4 in the nexus. The next step takes only those
        // 4, giving the player 10 and the nexus 0.
        Frames(3);
        Assert.Equal((6, 4), (players[0].teamData.PointsLootNexus, nexus.instance.CurrentLootAmount));
        Assert.Equal("You got 6 points.", world.players[0].GetComponent<TextPopup>().text);
        Frames(3);
        Assert.Equal((10, 0), (players[0].teamData.PointsLootNexus, nexus.instance.CurrentLootAmount));
        Assert.Equal(0, players[1].teamData.PointsLootNexus);

        // An empty nexus loses its listener; after 3 more frames (1.5 s) its loot is back to 10,
        // and one frame later the listener returns.
        Frames(1);
        Assert.Empty(listeners);
        Frames(3);
        Assert.Equal(10, nexus.instance.CurrentLootAmount);
        Frames(1);
        Assert.Single(listeners);
    }

    [Fact]
    public void CopyToCopiesThePlayersNexusTimers()
    {
        World.Start();
        var state = new MultiplayerGameLootRuntimeState();
        state.OnGameStart(Loot(), null);
        state.Update(Loot(), 0.5f);
        // CopyTo takes the base type by ref, so the copy is declared as
        // MultiplayerGameRuntimeState and cast back to read PlayerData.
        MultiplayerGameRuntimeState copy = new MultiplayerGameLootRuntimeState();
        state.CopyTo(ref copy);
        Assert.Equal(state.PlayerData, ((MultiplayerGameLootRuntimeState)copy).PlayerData);
        Assert.Equal(2, state.PlayerData.Count);
    }

    [Fact]
    public void CanStartGameNeedsEnoughReadyPlayers()
    {
        var data = Loot();
        // A single player can't start the game unless CanBePlayedAlone is set. Three of three
        // ready players start at once, while two of three need the first argument to reach the 5 s
        // ReadyStateDuration.
        Assert.False(data.CanStartGame(10f, 1, 1));
        Assert.True(data.CanStartGame(0f, 3, 3));
        Assert.False(data.CanStartGame(1f, 2, 3));
        Assert.True(data.CanStartGame(5f, 2, 3));
        Assert.False(data.CanStartGame(5f, 1, 3));
        data.CanBePlayedAlone = true;
        Assert.True(data.CanStartGame(0f, 1, 1));
    }

    [Fact]
    public void CanEndGameWaitsForMaxDurationAndEndsWithNoPlayerLeft()
    {
        var data = Loot();
        var won = Players((EMultiplayerTeam.Red, 4), (EMultiplayerTeam.Blue, 12));
        // Blue's 12 points reach PointsToWin 10, so the game ends in a Blue victory; a lone Red
        // player with 4 points does not end it.
        Assert.True(data.CanEndGame(won, 1f, out var result, out var team));
        Assert.Equal((MultiplayerGameState.EGameResult.Victory, EMultiplayerTeam.Blue), (result, team));
        Assert.False(data.CanEndGame(Players((EMultiplayerTeam.Red, 4)), 1f, out _, out _));

        // Once a max duration is set, the game keeps running at 30 s even though Blue is over the
        // target, and it ends at 60 s.
        data.MaxGameDuration = 60;
        Assert.False(data.CanEndGame(won, 30f, out _, out _));
        Assert.True(data.CanEndGame(won, 60f, out _, out team));
        Assert.Equal(EMultiplayerTeam.Blue, team);

        // With only a spectator left, the game ends with team None whatever their points.
        Assert.True(Loot().CanEnd_Implementation(Players((EMultiplayerTeam.Spectator, 50)), out team));
        Assert.Equal(EMultiplayerTeam.None, team);
    }

    [Fact]
    public void CanEndImplementationLetsASoleLeaderWinWhenPlayedAlone()
    {
        // With PointsToWin 0 and solo play allowed, Red leading 3 to 1 wins, but a 3 to 3 tie does
        // not end the game.
        var data = Loot(pointsToWin: 0);
        data.CanBePlayedAlone = true;
        Assert.True(data.CanEnd_Implementation(Players((EMultiplayerTeam.Red, 3), (EMultiplayerTeam.Blue, 1)), out var team));
        Assert.Equal(EMultiplayerTeam.Red, team);
        Assert.False(data.CanEnd_Implementation(Players((EMultiplayerTeam.Red, 3), (EMultiplayerTeam.Blue, 3)), out _));
    }
}
