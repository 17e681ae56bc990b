/*
 * On each client that processes this info, places one conveyor per build location and records
 * their ids in the info.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class ConveyorBuildInfo : SimpleBuildInfo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ProcessOnClient()
    {
        MachineManager.instance.Build<ConveyorInstance>(this);
    }
}
