/*
 * Implements the money formatter on top of MoneyFormatHelper, optionally prefixing the translated
 * units as a sign or as text, joined by a non-breaking space. Plain Format picks zero or two
 * decimals from the units through the deposit-asset rule. The precision variants take an explicit
 * digit count and drop group separators unless a separator is passed. They truncate, except the
 * RoundUp variants, which take the helper's rounding path.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Instrumentation.Formatting;

[Export(typeof(IMoneyFormatter))]
public class MoneyFormatter : IMoneyFormatter
{
    /// <summary>
    /// With alwaysWithCents the units are ignored and two decimals are forced, even for JPY.
    /// </summary>
    public string Format(decimal value, bool alwaysWithCents, string units)
    {
        return alwaysWithCents ? MoneyFormatHelper.FormatMoneyWithCents(value) : Format(value, units);
    }

    public string FormatWithPrecision(decimal value, int digits)
    {
        return MoneyFormatHelper.FormatMoneyWithPrecisionAndGroupSeparator(
                    value,
                    digits,
                    string.Empty);
    }

    public string FormatWithPrecisionTrimTrailingZeroes(decimal value, int digits)
    {
        var result = FormatWithPrecisionMineNoCommas();
        return result;

        string FormatWithPrecisionMineNoCommas()
        {
            var text = MoneyFormatHelper.FormatMoneyWithPrecisionAndGroupSeparator(
                value,
                digits,
                string.Empty);
            // With digits above zero, trailing zeros and then a trailing point or comma are
            // stripped: 12.500 with 3 digits gives 12.5 and 12.000 gives 12. Zero digits skip
            // trimming so the zeros of whole numbers such as 1200 are kept.
            return digits > 0 ? text.TrimEnd('0').TrimEnd('.', ',') : text;
        }
    }

    public string FormatWithPrecisionAndPrefixAsSign(decimal value, string units, int digits)
    {
        return $"{SymbolNameTranslator.Translate(units, true)}\u00A0{FormatWithPrecision(value, digits)}";
    }

    public string FormatWithOptionalPrecisionAndPrefixAsSign(decimal value, string units, int? digits)
    {
        // A null digit count falls back to two decimals.
        return FormatWithPrecisionAndPrefixAsSign(value, units, digits ?? 2);
    }

    public string FormatWithPrefixAsSign(decimal value, string units)
    {
        return $"{SymbolNameTranslator.Translate(units, true)}\u00A0{Format(value, units)}";
    }

    public string FormatWithPrefixAsText(decimal value, string units)
    {
        return $"{SymbolNameTranslator.Translate(units, false)}\u00A0{Format(value, units)}";
    }


    /// <summary>
    /// Unlike FormatWithPrecisionAndPrefixAsSign, digits are grouped with non-breaking spaces, so
    /// 1234567.8 with 2 digits reads 1 234 567.80 after the units.
    /// </summary>
    public string FormatWithPrecisionAndGroupSeparatorAndPrefixAsSign(decimal value, string units, int digits)
    {
        return $"{SymbolNameTranslator.Translate(units, true)}\u00A0" +
               $"{FormatWithPrecisionAndGroupSeparator(value, digits, "\u00A0")}";
    }

    public string FormatWithPrecisionRoundUpAndPrefixAsText(decimal value, string units, int digits)
    {
        // The text form puts a colon after the units before the space.
        return $"{SymbolNameTranslator.Translate(units, false)}:\u00A0" +
               $"{MoneyFormatHelper.FormatMoneyWithPrecisionAndGroupSeparator(value, digits, string.Empty, isRoundUp: true)}";
    }
        
    public string FormatWithPrecisionRoundUpAndPrefixAsSign(decimal value, string units, int digits)
    {
        return $"{SymbolNameTranslator.Translate(units, true)}\u00A0" +
               $"{MoneyFormatHelper.FormatMoneyWithPrecisionAndGroupSeparator(value, digits, string.Empty, isRoundUp: true)}";
    }

    /// <summary>
    /// The units double as the deposit asset, so they choose between zero and two decimals.
    /// </summary>
    private static string Format(decimal value, string units)
    {
        return MoneyFormatHelper.FormatMoneyWithCurrency(value, units);
    }

    private static string FormatWithPrecisionAndGroupSeparator(decimal value, int digits, string groupSeparator)
    {
        return MoneyFormatHelper.FormatMoneyWithPrecisionAndGroupSeparator(
            value,
            digits,
            groupSeparator);
    }

}
