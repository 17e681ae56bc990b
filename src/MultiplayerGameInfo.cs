/// <summary>What a mode is told when its game starts.</summary>
public class MultiplayerGameInfo
{
}
