/*
 * Mirror network behaviour holding a player's inventory, built with Inventory(8).
 */
using Mirror;

public class NetworkedPlayer : NetworkBehaviour
{
    public Inventory networkInventory = new Inventory(8);
}
