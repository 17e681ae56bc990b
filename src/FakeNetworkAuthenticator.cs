/*
 * Mirror authenticator that completes a fixed handshake. The client sends an AuthRequestMessage
 * with a constant uid. The server answers with an AuthResponseMessage and marks the connection
 * authenticated without reading the request. The client marks itself authenticated when the reply
 * arrives.
 */
using System.Runtime.CompilerServices;
using Mirror;
using UnityEngine;

public partial class FakeNetworkAuthenticator : NetworkAuthenticator
{
    public struct AuthRequestMessage : NetworkMessage
    {
        public string uid;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnStartServer()
    {
        // Registered with requireAuthentication set to false, so the request can arrive before the
        // connection is authenticated.
        NetworkServer.RegisterHandler<AuthRequestMessage>(OnAuthRequestMessage, false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnServerAuthenticate(NetworkConnection conn)
    {
        // wait for the client's AuthRequestMessage: OnAuthRequestMessage authenticates it
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnAuthRequestMessage(NetworkConnection conn, AuthRequestMessage msg)
    {
        var authResponseMessage = new AuthResponseMessage
        {
            uid = "b4393e3fc90a468fa74696eae8controller2f"
        };

        conn.Send(authResponseMessage);
        // The response is sent before OnServerAuthenticated fires.
        OnServerAuthenticated.Invoke(conn);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnStartClient()
    {
        // Also registered without requiring authentication, since the response arrives during the
        // handshake.
        NetworkClient.RegisterHandler<AuthResponseMessage>(OnAuthResponseMessage, false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnClientAuthenticate()
    {
        var authRequestMessage = new AuthRequestMessage
        {
            uid = "b4393e3fc90a468fa74696eae8controller2f"
        };

        NetworkClient.Send(authRequestMessage);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnAuthResponseMessage(AuthResponseMessage msg)
    {
        OnClientAuthenticated.Invoke();
    }
}
