/// <summary>The state a client saved to hand back to the host when it reconnects.</summary>
public class IDisconnectReconnectSave
{
}
