/*
 * Routes player actions between the local client and the host. A client sends a NetworkAction. The
 * host runs ProcessOnHost and, only on success, sends the action's info to all clients, and each
 * client runs ProcessOnClient on it. Undo requests carry an action's info back, and the host
 * reverses that action by the info's type. Awake must run before any send, because it registers
 * every handler and sets the static current.
 */
using System.Runtime.CompilerServices;
using Mirror;
using UnityEngine;

public class ClientActionManager : MonoBehaviour
{
    public static ClientActionManager current;

    /// <summary>A client's request that the host undo what the client could not do itself.</summary>
    public struct UndoRequestMessage : NetworkMessage
    {
        public NetworkActionInfo info;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        current = this;
        NetworkServer.RegisterHandler<NetworkAction>(OnHostReceiveAction);
        NetworkServer.RegisterHandler<UndoRequestMessage>(OnHostReceiveUndoRequest);
        NetworkServer.RegisterHandler<NetMessageTransmitResources>(OnHostReceiveResources);
        NetworkClient.RegisterHandler<NetworkActionInfo>(OnClientReceiveInfo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendNetworkAction(NetworkAction action)
    {
        NetworkClient.Send(action);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnHostReceiveAction(NetworkConnection sender, NetworkAction action)
    {
        // Server-side senders are client connections, so this cast reaches the action's host-side
        // processing.
        if (action.ProcessOnHost((NetworkConnectionToClient)sender))
        {
            NetworkServer.SendToAll(action.GetInfo());
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnClientReceiveInfo(NetworkActionInfo info)
    {
        info.ProcessOnClient();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RequestDeactivateMachine(ActivateMachineInfo info)
    {
        NetworkClient.Send(new UndoRequestMessage { info = info });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RequestDeactivatePower(ActivatePowerInfo info)
    {
        NetworkClient.Send(new UndoRequestMessage { info = info });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RequestDeleteMachine(BuildWithRecipeInfo info)
    {
        NetworkClient.Send(new UndoRequestMessage { info = info });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnHostReceiveUndoRequest(NetworkConnection sender, UndoRequestMessage request)
    {
        // Dispatches on the info's runtime type; info of any other type is ignored.
        switch (request.info)
        {
            case ActivateMachineInfo machineInfo:
                // An unknown id, or an entry that is not a MachineInstance, leaves everything
                // unchanged.
                if (MachineManager.instance.GetMachine(machineInfo.machineId) is MachineInstance machine)
                {
                    machine.activated = false;
                }
                break;
            case ActivatePowerInfo _:
                // Switches off the global power flag whatever machine ids the info lists.
                PowerManager.Instance.powerOn = false;
                break;
            case BuildWithRecipeInfo buildInfo:
                // Null machineIDs, meaning nothing was built, removes nothing. RemoveMachine only
                // drops each id from the registry.
                foreach (var machineID in buildInfo.machineIDs ?? new uint[0])
                {
                    MachineManager.instance.RemoveMachine(machineID);
                }
                break;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnHostReceiveResources(NetworkConnection sender, NetMessageTransmitResources message)
    {
        var player = ((NetworkConnectionToClient)sender).identity.GetComponent<NetworkedPlayer>();
        player.networkInventory.GetResources(message.changes);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool BuildWithRecipe(BuildWithRecipeInfo info)
    {
        // Takes the first recipe whose id matches, or null when none does.
        var recipe = GameplayData.Instance.Recipes.Find(r => r.uniqueId == info.recipe);
        // A missing recipe or no locations returns false without building anything.
        if (recipe == null || info.BuildLocations == null || info.BuildLocations.Length == 0)
        {
            return false;
        }

        // Build writes the new ids into info.machineIDs. Every assembler gets the same recipe
        // object.
        foreach (var assembler in MachineManager.instance.Build<AssemblerInstance>(info))
        {
            assembler.recipe = recipe;
        }
        return true;
    }
}
