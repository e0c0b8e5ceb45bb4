/*
 * Static money-formatting helpers used by the formatters. Amounts in a deposit asset get zero or
 * two decimals. Precision formatting first truncates or rounds to a digit count, then renders
 * through the currency format with an empty symbol. Every result passes through
 * UseNonBreakingSpace.
 */
using Core.Tools.Extensions;
using System.Globalization;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Extensions;
using Mobile.Domain.Extensions;

namespace Mobile.ViewModels.Instrumentation.Formatting;

public static class MoneyFormatHelper
{
    private const string CurrencyDecimalSeparator = ".";
    private const string CurrencySymbol = "";
    private const string CurrencyGroupSeparator = "";
    private const int CurrencyNegativePattern = 1;
    private const string FormatKind = "C";

    public static string GetMoneyWithCurrencyFormatString(string depositAsset)
    {
        // JPY gets no decimals, others two, using the current culture: 1234.56 gives 1,235 for JPY
        // and 1,234.56 otherwise under en-US.
        return Asset.IsJPY(depositAsset) ? "{0:n0}" : "{0:n2}";
    }

    public static string FormatMoneyWithCurrency(decimal value, string depositAsset)
    {
        return string.Format(GetMoneyWithCurrencyFormatString(depositAsset), value).UseNonBreakingSpace();
    }

    public static string FormatMoneyWithPrecisionAndGroupSeparator(this decimal value, int digits, string groupSeparator = CurrencyGroupSeparator, bool isRoundUp = false)
    {
        // The value is cut to the requested digits first, so the format below never has to round
        // it again.
        value = isRoundUp
            ? value.RoundToBiggest(digits)
            : value.Truncate(digits);

        // Zero digits use the culture's n0 format, so the group separator comes from the culture
        // and the groupSeparator argument plays no part.
        if (digits == 0)
        {
            return string.Format("{0:n0}", value).UseNonBreakingSpace();
        }

        // Currency format with a point decimal separator, an empty symbol and the caller's group
        // separator. Negative pattern 1 puts the minus sign before the number, so -1234.5 with 2
        // digits and an empty separator gives -1234.50.
        var format = new NumberFormatInfo
        {
            CurrencyDecimalSeparator = CurrencyDecimalSeparator,
            CurrencyDecimalDigits = digits,
            CurrencySymbol = CurrencySymbol,
            CurrencyGroupSeparator = groupSeparator,
            CurrencyNegativePattern = CurrencyNegativePattern
        };
        return value.ToString(FormatKind, format).UseNonBreakingSpace();
    }

    public static string FormatMoneyWithCents(decimal value)
    {
        return string.Format("{0:n2}", value).UseNonBreakingSpace();
    }
}
