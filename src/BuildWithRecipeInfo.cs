/*
 * Build request that pairs simple build data with a recipe id and reports the Recipes builder
 * type. On clients, ClientActionManager.BuildWithRecipe performs the build. A non-host client
 * whose build fails logs an error and asks for the machine to be deleted.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class BuildWithRecipeInfo : SimpleBuildInfo
{
    public int recipe;

    public override BuilderInfo.BuilderType builderType
    {
        [MethodImpl (MethodImplOptions.NoInlining)]
        get => BuilderInfo.BuilderType.Recipes;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public BuildWithRecipeInfo() : base() { }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public BuildWithRecipeInfo (SimpleBuildInfo info, int recipe) : base()
    {
        prefabId = info.prefabId;
        rotation = info.rotation;
        BuildLocations = info.BuildLocations;
        this.recipe = recipe;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        if (!ClientActionManager.current.BuildWithRecipe(this))
        {
            if (!isServer)
            {
                UnityEngine.Debug.LogError ($"ProcessOnClient: TryCheatBuildWithRecipe failed");
                ClientActionManager.current.RequestDeleteMachine(this);
            }
        }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    public override NetworkBuildInfo Clone()
    {
        // Array fields such as BuildLocations and machineIDs are assigned by reference, so the
        // clone shares those arrays with this instance.
        return new BuildWithRecipeInfo() {
            prefabId = prefabId,
            rotation = rotation,
            BuildLocations = BuildLocations,
            networkedPlayer = networkedPlayer,
            destroyPropsOnBuild = destroyPropsOnBuild,
            machineIDs = machineIDs,
            PlayerBuildLocations = PlayerBuildLocations,
            playerBuildLocationsResult = playerBuildLocationsResult,
            recipe = recipe
        };
    }

#region DEBUG
    [MethodImpl (MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return $"CustomBuildWithItemInfo: Recipe [ {recipe} ], locations [ {(BuildLocations != null ? BuildLocations.Length : 0)} ], builders [ {(machineIDs != null ? machineIDs.Length : 0)} ]";
    }
#endregion
}
