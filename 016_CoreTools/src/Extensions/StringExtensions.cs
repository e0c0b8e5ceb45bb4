namespace Core.Tools.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// True for a string with at least one character.
    /// </summary>
    public static bool HasChars(this string value) => !string.IsNullOrEmpty(value);

    public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

    /// <summary>
    /// A form of a secret (token, password, e-mail) that is safe to log: its length and, for
    /// values longer than eight characters, the first and last two characters. Null stays null.
    /// </summary>
    public static string SecureString(this string value)
    {
        if (value == null)
        {
            return null;
        }

        return value.Length > 8
            ? $"{value[..2]}***{value[^2..]}(len {value.Length})"
            : $"***(len {value.Length})";
    }
}
