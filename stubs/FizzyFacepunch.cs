// Stand-in for the platform transport (FizzyFacepunch): its client connects to the host in this process.
namespace FizzyFacepunch
{
    public class NetworkClient_Override
    {
        public static NetworkClient_Override Instance { get; } = new NetworkClient_Override();

        public void StartClient() => Mirror.NetworkManager.singleton.StartClient();

        public void Disconnect() => Mirror.NetworkClient.Disconnect();
    }
}
