/*
 * Base of every placed machine: id, position, activation flag and an optional conveyor config,
 * with each subclass naming its type. UIActivated switches the machine on only while its object is
 * active and otherwise returns false. GetMachineInstanceRef wraps the object and this instance in
 * a fresh reference on every call.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public abstract class MachineInstance : MonoBehaviour, IMachineInstanceRef
{
    public uint machineId;
    public Vector3 position;
    public bool activated;
    public ConveyorConfigurable config;

    public abstract MachineTypeEnum GetMachineType();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public uint GetMachineID()
    {
        return machineId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool UIActivated()
    {
        if (!gameObject.activeSelf)
        {
            return false;
        }
        activated = true;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MachineInstanceRef<MachineInstance> GetMachineInstanceRef()
    {
        return new MachineInstanceRef<MachineInstance> { machine = gameObject, instance = this };
    }
}
