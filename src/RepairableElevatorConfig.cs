/*
 * Elevator config: a Broken or Unlocked state that starts Broken, plus an active flag that
 * SetElevatorActive simply assigns.
 */
using System.Runtime.CompilerServices;

public class RepairableElevatorConfig
{
    public enum EState
    {
        Broken,
        Unlocked,
    }

    public EState CurrentState;
    public bool ElevatorActive;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetElevatorActive(bool active)
    {
        ElevatorActive = active;
    }
}
