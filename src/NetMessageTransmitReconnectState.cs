/*
 * Mirror message carrying a string code and a reconnect save; the constructor only stores both.
 */
using Mirror;

public struct NetMessageTransmitReconnectState : NetworkMessage
{
    public string code;
    public IDisconnectReconnectSave state;

    public NetMessageTransmitReconnectState(string code, IDisconnectReconnectSave state)
    {
        this.code = code;
        this.state = state;
    }
}
