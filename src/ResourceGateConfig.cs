/// <summary>
/// Gate config whose state starts Locked, the enum's first value.
/// </summary>
public class ResourceGateConfig
{
    public enum EState
    {
        Locked,
        Unlocked,
    }

    public EState CurrentState;
}
