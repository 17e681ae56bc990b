/// <summary>A laser shot that hit: who shot, and which player it hit.</summary>
public struct ShootInfo
{
    public int shooterIndex;
    public int targetIndex;
}
