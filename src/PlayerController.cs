/*
 * Mirror network behaviour holding a PlayerID, with one static LocalInstance reference.
 */
using Mirror;

public class PlayerController : NetworkBehaviour
{
    public static PlayerController LocalInstance;

    public PlayerID playerID;
}
