/*
 * Identifies a machine by id and type. At construction it also searches the nexus list for the
 * same id, so the nexus reference can be fetched later. GameplayData.Instance must exist when one
 * is built. For example, conveyor id 4 finds no nexus, since World's only nexus is 100, so index
 * is -1 and GetMachineInstanceRef returns null.
 */
using System.Runtime.CompilerServices;

public class GenericMachineInstanceRef
{
    public uint machineId;
    public MachineTypeEnum machineType;
    /// <summary>The machine's place among the nexus instances, -1 when it is not one.</summary>
    public int index;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GenericMachineInstanceRef(uint id, MachineTypeEnum type)
    {
        machineId = id;
        machineType = type;
        // The position is found once here and does not follow later changes to allNexuses.
        index = GameplayData.Instance.allNexuses.FindIndex(nexus => nexus.instance.InstanceId == id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MachineInstanceRef<NexusInstance> GetMachineInstanceRef()
    {
        return index >= 0 ? GameplayData.Instance.allNexuses[index] : null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool Equals(object obj)
    {
        // Equality and the hash use only id and type, so two refs differing only in index are
        // equal.
        return obj is GenericMachineInstanceRef other && other.machineId == machineId && other.machineType == machineType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int GetHashCode()
    {
        return (machineId, machineType).GetHashCode();
    }
}
