/*
 * A network message type with a single string uid, nested in FakeNetworkAuthenticator.
 */
using Mirror;

public partial class FakeNetworkAuthenticator
{
    public struct AuthResponseMessage : NetworkMessage
    {
        public string uid;
    }
}
