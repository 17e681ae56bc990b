using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mirror;

[System.Serializable]
public abstract class NetworkAction : NetworkMessage
{
    public uint providerNetId;
    public uint providerIndex;

    public abstract NetworkActionInfo GetInfo();

    /// <summary>
    /// Runs on the host when a client sends this action. When it returns true,
    /// the info is sent to every client (see ClientActionManager).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool ProcessOnHost(NetworkConnectionToClient sender)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual List<NetworkInventorySlot> GetPlayerInventoryChanges()
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Dictionary<uint, MachineInventoryChange> GetMachineInventoryChanges()
    {
        return null;
    }
}
