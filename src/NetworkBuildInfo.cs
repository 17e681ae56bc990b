/*
 * Shared data of a build action's result: builder, cheat flag, locations and machine ids.
 * builderType defaults to None, and Clone is shallow, so a clone shares every array and the player
 * reference with its source.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public abstract class NetworkBuildInfo : NetworkActionInfo
{
    public NetworkedPlayer networkedPlayer;
    public bool isCheating;
    public uint[] machineIDs;
    public Vector3[] BuildLocations;
    public bool destroyPropsOnBuild;
    public Vector3[] PlayerBuildLocations;
    public bool[] playerBuildLocationsResult;

    public virtual BuilderInfo.BuilderType builderType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => BuilderInfo.BuilderType.None;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual NetworkBuildInfo Clone()
    {
        return (NetworkBuildInfo)MemberwiseClone();
    }
}
