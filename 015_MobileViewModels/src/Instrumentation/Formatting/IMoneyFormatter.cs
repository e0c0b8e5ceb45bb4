/*
 * Turns decimal amounts into text. The methods differ in whether cents are forced, how many digits
 * are kept, whether units appear as a sign or a text prefix, and in group separators, trimmed
 * zeros and rounding up.
 */
namespace Mobile.ViewModels.Instrumentation.Formatting;

public interface IMoneyFormatter
{
    string Format(decimal value, bool alwaysWithCents, string units);
    string FormatWithPrecision(decimal value, int digits);
    string FormatWithPrecisionTrimTrailingZeroes(decimal value, int digits);
    string FormatWithPrecisionAndPrefixAsSign(decimal value, string units, int digits);
    /// <summary>
    /// Here digits is nullable, unlike the other methods that take a prefix as a sign.
    /// </summary>
    string FormatWithOptionalPrecisionAndPrefixAsSign(decimal value, string units, int? digits);
    string FormatWithPrefixAsText(decimal value, string units);
    string FormatWithPrecisionAndGroupSeparatorAndPrefixAsSign(decimal value, string units, int digits);
    string FormatWithPrecisionRoundUpAndPrefixAsText(decimal value, string units, int digits);
}
