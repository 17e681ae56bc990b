/// <summary>
/// A process-wide flag. While it is true, GameManager leaves the disconnect screen closed.
/// </summary>
public static class GameInitializer
{
    public static bool ReturningToMainMenuFromRunningGame;
}
