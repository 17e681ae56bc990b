// Stand-in for the networking library (Mirror). One process holds the host (server) and its client;
// Send hands a message, in memory, to the handler registered for its type on the other side, and a
// handler registered with requireAuthentication refuses a connection that is not authenticated yet.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    public interface NetworkMessage { }

    public abstract class NetworkConnection
    {
        public bool isAuthenticated;

        public abstract void Send<T>(T message) where T : NetworkMessage;
    }

    /// <summary>The host's side of a client's connection.</summary>
    public class NetworkConnectionToClient : NetworkConnection
    {
        public NetworkIdentity identity;

        public override void Send<T>(T message) => NetworkClient.handlers.Dispatch(NetworkClient.connection, message);
    }

    /// <summary>The client's side of its connection to the host.</summary>
    public class NetworkConnectionToServer : NetworkConnection
    {
        internal NetworkConnectionToClient hostSide;

        public override void Send<T>(T message) => NetworkServer.handlers.Dispatch(hostSide, message);
    }

    public class NetworkIdentity : Component { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public uint netId;
    }

    class MessageHandlers
    {
        readonly Dictionary<Type, (Action<NetworkConnection, object> handle, bool requireAuthentication)> handlers =
            new Dictionary<Type, (Action<NetworkConnection, object>, bool)>();

        public void Register<T>(Action<NetworkConnection, object> handle, bool requireAuthentication) =>
            handlers[typeof(T)] = (handle, requireAuthentication);

        /// <summary>Runs the receiving side's handler for the message that reached it on its connection.</summary>
        public void Dispatch<T>(NetworkConnection receiver, T message)
        {
            // An unknown type or an unauthenticated connection is only logged here; Mirror also
            // disconnects a connection that sends a message requiring authentication before it has
            // authenticated.
            if (receiver == null || !handlers.TryGetValue(typeof(T), out var handler))
                Debug.LogError($"{typeof(T).Name}: nobody receives it");
            else if (handler.requireAuthentication && !receiver.isAuthenticated)
                Debug.LogError($"{typeof(T).Name}: refused, the connection is not authenticated");
            else
                handler.handle(receiver, message);
        }
    }

    public static class NetworkServer
    {
        internal static readonly MessageHandlers handlers = new MessageHandlers();
        public static readonly List<NetworkConnectionToClient> connections = new List<NetworkConnectionToClient>();
        /// <summary>
        /// Any code may set this here; in Mirror the setter is internal and the flag follows server
        /// start and stop.
        /// </summary>
        public static bool active { get; set; }

        public static void RegisterHandler<T>(Action<NetworkConnection, T> handler, bool requireAuthentication = true) where T : NetworkMessage =>
            handlers.Register<T>((conn, message) => handler(conn, (T)message), requireAuthentication);

        public static void SendToAll<T>(T message) where T : NetworkMessage
        {
            foreach (var conn in connections.ToArray()) conn.Send(message);
        }

        /// <summary>
        /// Only adds a new NetworkIdentity here; Mirror instead expects the player object to
        /// already carry one, then makes it the connection's player and spawns it.
        /// </summary>
        public static void AddPlayerForConnection(NetworkConnectionToClient conn, GameObject player) =>
            conn.identity = player.AddComponent<NetworkIdentity>();
    }

    public static class NetworkClient
    {
        internal static readonly MessageHandlers handlers = new MessageHandlers();
        public static NetworkConnectionToServer connection { get; internal set; }
        public static Action OnDisconnectedEvent;

        public static void RegisterHandler<T>(Action<T> handler, bool requireAuthentication = true) where T : NetworkMessage =>
            handlers.Register<T>((conn, message) => handler((T)message), requireAuthentication);

        public static void Send<T>(T message) where T : NetworkMessage
        {
            if (connection == null) Debug.LogError($"{typeof(T).Name}: the client is not connected");
            else connection.Send(message);
        }

        /// <summary>The client loses its connection.</summary>
        public static void Disconnect()
        {
            if (connection == null) return;
            NetworkServer.connections.Remove(connection.hostSide);
            connection = null;
            OnDisconnectedEvent?.Invoke();
        }
    }

    public abstract class NetworkAuthenticator : MonoBehaviour
    {
        public Action<NetworkConnection> OnServerAuthenticated;
        public Action OnClientAuthenticated;

        public virtual void OnStartServer() { }
        public abstract void OnServerAuthenticate(NetworkConnection conn);
        public virtual void OnStartClient() { }
        public abstract void OnClientAuthenticate();
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public NetworkAuthenticator authenticator;

        public void Awake() => singleton = this;

        public void StartHost()
        {
            NetworkClient.connection = null;
            NetworkServer.connections.Clear();
            NetworkServer.active = true;
            if (authenticator)
            {
                authenticator.OnServerAuthenticated = conn => conn.isAuthenticated = true;
                authenticator.OnStartServer();
            }
            StartClient();
        }

        /// <summary>Connects the client to the host in this process, then authenticates both sides.</summary>
        public void StartClient()
        {
            var toServer = new NetworkConnectionToServer { hostSide = new NetworkConnectionToClient() };
            NetworkServer.connections.Add(toServer.hostSide);
            NetworkClient.connection = toServer;
            if (!authenticator)
            {
                toServer.isAuthenticated = toServer.hostSide.isAuthenticated = true;
                return;
            }
            authenticator.OnClientAuthenticated = () => toServer.isAuthenticated = true;
            authenticator.OnStartClient();
            // Runs server authentication synchronously inside StartClient; in Mirror the server
            // authenticates when the connection arrives over the transport.
            authenticator.OnServerAuthenticate(toServer.hostSide);
            authenticator.OnClientAuthenticate();
        }

        public void StopClient() => NetworkClient.Disconnect();
    }
}
