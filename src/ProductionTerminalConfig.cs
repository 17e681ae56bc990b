/// <summary>
/// Holds a production terminal's state as a plain integer, starting at 0.
/// </summary>
public class ProductionTerminalConfig
{
    public int CurrentState;
}
