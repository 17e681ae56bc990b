/// <summary>
/// Player teams. As ints, Red is 3 and Blue is 4, which World stores as teamID.
/// </summary>
public enum EMultiplayerTeam
{
    None,
    Neutral,
    Spectator,
    Red,
    Blue,
}
