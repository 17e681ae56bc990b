/*
 * On the host, keeps the reconnection code and saved state from the latest
 * NetMessageTransmitReconnectState; each new message overwrites the last. Awake registers that
 * handler and sets Instance. ReconnectionCode can also be assigned directly.
 */
using System.Runtime.CompilerServices;
using Mirror;
using UnityEngine;

public class HostClientTransition : MonoBehaviour
{
    public static HostClientTransition Instance;

    public string ReconnectionCode;
    public IDisconnectReconnectSave ReconnectionStateData;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
        NetworkServer.RegisterHandler<NetMessageTransmitReconnectState>(OnReconnectState);
    }

    /// <summary>On the host: keeps the code and state that a reconnecting client sent.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnReconnectState(NetworkConnection conn, NetMessageTransmitReconnectState message)
    {
        ReconnectionCode = message.code;
        ReconnectionStateData = message.state;
    }
}
