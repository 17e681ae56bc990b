/// <summary>
/// A record per nexus: its instance id, a player id, remaining generation time and deposited
/// points, which start at 0.
/// </summary>
public class MultiplayerGameLootNexusInfo
{
    public uint NexusInstanceId;
    public uint PlayerID;
    public float RemainingLootGenerationTime;
    public int DepositedPoints;

    public MultiplayerGameLootNexusInfo(uint nexusInstanceId, uint playerID, float remainingLootGenerationTime)
    {
        NexusInstanceId = nexusInstanceId;
        PlayerID = playerID;
        RemainingLootGenerationTime = remainingLootGenerationTime;
    }
}
