/*
 * Base for action results replayed on clients through ProcessOnClient; isServer reads Mirror's
 * server flag at each call.
 */
using System.Runtime.CompilerServices;
using Mirror;

[System.Serializable]
public abstract class NetworkActionInfo : NetworkMessage
{
    public bool isServer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => NetworkServer.active;
    }

    public abstract void ProcessOnClient();
}
