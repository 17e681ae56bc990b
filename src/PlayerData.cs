/*
 * PointsLootNexus changes only through these two methods, which add or subtract with no clamp:
 * adding 5 and then removing 8 leaves -3, and the default unchecked int arithmetic wraps on
 * overflow.
 */
using System.Runtime.CompilerServices;

/// <summary>A player's record: its team, network id, controller and points.</summary>
public class PlayerData
{
    public int teamID;
    public uint NID;
    public PlayerController PlayerController;
    public int PointsLootNexus;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddPointsLootNexus(int points, MultiplayerGameLoot data)
    {
        PointsLootNexus += points;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemovePointsLootNexus(int points)
    {
        PointsLootNexus -= points;
    }
}
