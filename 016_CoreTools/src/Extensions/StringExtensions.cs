namespace Core.Tools.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// True for a string with at least one character.
    /// </summary>
    public static bool HasChars(this string value) => !string.IsNullOrEmpty(value);

    public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

    /// <summary>
    /// string.Format with the invariant culture: "/algo/{0}".Format(42) gives "/algo/42".
    /// </summary>
    public static string Format(this string format, params object[] args) =>
        string.Format(global::System.Globalization.CultureInfo.InvariantCulture, format, args);

    /// <summary>
    /// Ordinal comparison ignoring case; two nulls are equal.
    /// </summary>
    public static bool EqualsWithIgnoreCase(this string value, string other) =>
        string.Equals(value, other, StringComparison.OrdinalIgnoreCase);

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

    /// <summary>
    /// Every word starts with a capital letter, as the current culture writes it: "add funds" gives
    /// "Add Funds". Letters after the first of a word are kept as they are.
    /// </summary>
    public static string ToTitleCase(this string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;

        var chars = value.ToCharArray();
        var atWordStart = true;
        for (var i = 0; i < chars.Length; i++)
        {
            if (char.IsWhiteSpace(chars[i]))
            {
                atWordStart = true;
                continue;
            }

            if (atWordStart)
                chars[i] = char.ToUpper(chars[i], global::System.Globalization.CultureInfo.CurrentCulture);
            atWordStart = false;
        }

        return new string(chars);
    }

    /// <summary>
    /// Only the first character is made upper case: "français" gives "Français".
    /// </summary>
    public static string Capitalize(this string value) =>
        string.IsNullOrEmpty(value)
            ? value
            : char.ToUpper(value[0], global::System.Globalization.CultureInfo.CurrentCulture) + value[1..];

    /// <summary>
    /// Spaces become no-break spaces (U+00A0), so an amount such as "1 234.56 USD" is never split
    /// over two lines.
    /// </summary>
    public static string UseNonBreakingSpace(this string value) => value?.Replace(' ', '\u00A0');

    /// <summary>
    /// The text with every '/' removed, so "EUR/USD" becomes "EURUSD". Null stays null.
    /// </summary>
    public static string RemoveSlashes(this string value) => value?.Replace("/", string.Empty);

    /// <summary>
    /// Whether the value contains the text, ignoring case. A null value contains nothing; a null
    /// text is not looked for.
    /// </summary>
    public static bool CaseInsensitiveContains(this string value, string text) =>
        value != null && text != null && value.Contains(text, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The number the text holds, read in the current culture and then the invariant one;
    /// <paramref name="defaultValue"/> when it holds none.
    /// </summary>
    public static decimal ParseDecimalOrDefault(this string value, decimal defaultValue)
    {
        if (string.IsNullOrWhiteSpace(value))
            return defaultValue;

        const global::System.Globalization.NumberStyles styles = global::System.Globalization.NumberStyles.Number;
        if (decimal.TryParse(value, styles, global::System.Globalization.CultureInfo.CurrentCulture, out var result)
            || decimal.TryParse(value, styles, global::System.Globalization.CultureInfo.InvariantCulture, out result))
            return result;

        return defaultValue;
    }
}
