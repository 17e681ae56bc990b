/// <summary>
/// A process-wide static reconnection code, null until something assigns it.
/// </summary>
public static class ClientDataManager
{
    public static string ReconnectionCode;
}
