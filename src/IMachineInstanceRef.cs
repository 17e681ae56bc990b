public interface IMachineInstanceRef
{
    /// <summary>Turns the machine on; false when it could not.</summary>
    bool UIActivated();

    MachineTypeEnum GetMachineType();

    MachineInstanceRef<MachineInstance> GetMachineInstanceRef();
}
