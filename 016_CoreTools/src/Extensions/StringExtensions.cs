namespace Core.Tools.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// True for a string with at least one character.
    /// </summary>
    public static bool HasChars(this string value) => !string.IsNullOrEmpty(value);

    public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);
}
