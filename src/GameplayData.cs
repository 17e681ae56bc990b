/*
 * Scene-wide lists of recipes and nexus references, reachable through Instance once Awake has run.
 * Callers find recipes by id and nexuses by their position in allNexuses.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class GameplayData : MonoBehaviour
{
    public static GameplayData Instance;

    public List<SchematicsRecipeData> Recipes = new List<SchematicsRecipeData>();
    public List<MachineInstanceRef<NexusInstance>> allNexuses = new List<MachineInstanceRef<NexusInstance>>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }
}
