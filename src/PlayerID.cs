using System.Runtime.CompilerServices;

/// <summary>Refers to a player by its index among the game's players.</summary>
public struct PlayerID
{
    public uint PackedValue;
    public bool IsNetworkID;

    public PlayerID(uint packedValue, bool isNetworkID)
    {
        PackedValue = packedValue;
        IsNetworkID = isNetworkID;
    }

    public uint NetworkID => PackedValue;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PlayerID FromPlayerIndex(int index)
    {
        return new PlayerID((uint)index, false);
    }
}
