/*
 * Central singleton holding the local crafting component, the network manager, the multiplayer
 * player list and a table of open-function listeners. Awake makes it Instance and claims the
 * client's disconnect callback, so every lost connection passes through OnClientDisconnected.
 * Player lookups treat a value as a position in GameState.Players and return null when it is out
 * of range.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mirror;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public PlayerCrafting playerCrafting;
    public NetworkManager NetworkManager;
    public MultiplayerGameState GameState = new MultiplayerGameState();
    public NetworkedNexusInstances NetworkedNexusInstances = new NetworkedNexusInstances();
    public readonly Dictionary<(uint, Vector3), FunctionListener> openFunctionListeners = new Dictionary<(uint, Vector3), FunctionListener>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
        // A plain assignment replaces any handler set earlier, so only the latest GameManager is
        // notified.
        NetworkClient.OnDisconnectedEvent = OnClientDisconnected;
    }

    /// <summary>The local client lost its connection: show the disconnect screen, unless it is going back to the main menu.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnClientDisconnected()
    {
        if (!GameInitializer.ReturningToMainMenuFromRunningGame)
        {
            UIManager.Instance.OpenMenu(UIManager.Instance.disconnectScreen);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlayerData GetPlayerDataByIndex(int index)
    {
        // For example, with two players, index 2 or -1 returns null rather than throwing.
        return index >= 0 && index < GameState.Players.Count ? GameState.Players[index].teamData : null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlayerData GetPlayerDataByRef(PlayerID playerID)
    {
        // The packed value is used directly as the list position.
        return GetPlayerDataByIndex((int)playerID.PackedValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlayerData GetPlayerTagByRef(PlayerID playerID)
    {
        return GetPlayerDataByRef(playerID);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HostRegisterCurrentMapOpenFunctionListener(uint nid, Vector3 position, FunctionListener listener)
    {
        // The indexer replaces any listener already under the same id and position instead of
        // throwing. Vector3 keys match only on equal components.
        openFunctionListeners[(nid, position)] = listener;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HostUnregisterCurrentMapOpenFunctionListener(uint nid, Vector3 position)
    {
        // Removing a key that is absent does nothing.
        openFunctionListeners.Remove((nid, position));
    }
}
