/*
 * Base of MachineManager; its Instance returns the MachineManager singleton. It also lists nexus
 * instance ids in allNexuses order.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GenericMachineManager : MonoBehaviour
{
    public static GenericMachineManager Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => MachineManager.instance;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public uint[] GetAllNexusesInstanceId()
    {
        return GameplayData.Instance.allNexuses.ConvertAll(nexus => nexus.instance.InstanceId).ToArray();
    }
}
