using System.Collections.Generic;
using Mirror;

/// <summary>A client's inventory changes, for the host to apply to that player's inventory.</summary>
public struct NetMessageTransmitResources : NetworkMessage
{
    public List<NetworkInventorySlot> changes;

    public NetMessageTransmitResources(List<NetworkInventorySlot> changes)
    {
        this.changes = changes;
    }
}
