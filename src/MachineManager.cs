/*
 * Registry of machines by id and factory that creates them. Ids come from one counter starting at
 * 1 and are never reused after RemoveMachine. A build writes its new ids back into the build info
 * that asked for it. Lookups of unknown ids return null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class MachineManager : GenericMachineManager
{
    public static MachineManager instance;

    public readonly Dictionary<uint, IMachineInstanceRef> machines = new Dictionary<uint, IMachineInstanceRef>();
    public uint nextMachineId = 1;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        instance = this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IMachineInstanceRef GetMachine(uint machineId)
    {
        return machines.TryGetValue(machineId, out var machine) ? machine : null;
    }

    /// <summary>Makes a machine at a position and registers it under a new id.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public T Place<T>(Vector3 position) where T : MachineInstance, new()
    {
        var machine = new GameObject().AddComponent<T>();
        machine.position = position;
        // Post-increment, so World's four placements take ids 1 to 4 and the next machine gets 5.
        machine.machineId = nextMachineId++;
        machines[machine.machineId] = machine;
        return machine;
    }

    /// <summary>Builds one machine per build location and records their ids in the info.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public T[] Build<T>(NetworkBuildInfo info) where T : MachineInstance, new()
    {
        // BuildLocations must be non-null. An empty array builds nothing and leaves machineIDs
        // empty.
        var built = new T[info.BuildLocations.Length];
        info.machineIDs = new uint[built.Length];
        for (var i = 0; i < built.Length; i++)
        {
            built[i] = Place<T>(info.BuildLocations[i]);
            info.machineIDs[i] = built[i].machineId;
        }
        return built;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveMachine(uint machineId)
    {
        // Only unregisters the id; the machine's object stays in the scene.
        machines.Remove(machineId);
    }
}
