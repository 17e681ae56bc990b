/*
 * Lists per-player entries that pair a team, its player record and a Bounds region, plus the kinds
 * of game result.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerGameState
{
    public enum EGameResult
    {
        None,
        Tie,
        Victory,
    }

    public class PlayerState
    {
        public EMultiplayerTeam team;
        public PlayerData teamData;
        public Bounds bounds;
    }

    public List<PlayerState> Players = new List<PlayerState>();
}
