using System.Runtime.CompilerServices;

public static class StringExtensions
{
    /// <summary>Formats the text with the arguments (these files hold no translation table).</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string FormatT(this string format, params object[] args)
    {
        return string.Format(format, args);
    }
}
