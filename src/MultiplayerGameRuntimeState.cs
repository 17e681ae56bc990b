/*
 * Abstract per-game state of a multiplayer mode: subclasses initialize it at game start, step it
 * by elapsed time and copy it out, and isServer reads Mirror's server flag.
 */
using System.Runtime.CompilerServices;
using Mirror;

public abstract class MultiplayerGameRuntimeState
{
    public bool isServer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => NetworkServer.active;
    }

    public abstract void OnGameStart(MultiplayerGameData data, MultiplayerGameInfo info);

    public abstract void Update(MultiplayerGameData data, float dt);

    public abstract void CopyTo(ref MultiplayerGameRuntimeState state);
}
