/// <summary>
/// Groups UI string constants under nested static classes by category.
/// </summary>
public static class UiConstants
{
    public static class Colors
    {
        public static class ControlScheme
        {
            public const string LightBlue = "<color=#7FC8FF>";
        }
    }
}
