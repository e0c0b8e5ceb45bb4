/*
 * Builds a money formatter bound to one currency's name and digits, with an optional conversion
 * rate and a text for zero. Every amount goes through FormatWithPrecisionAndPrefixAsSign on the
 * injected money formatter.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.ResultsAndFee;

[Export(InstanceKind.Singleton, typeof(IDealDetailsResultsFormatterFactory))]
public sealed class DealDetailsResultsFormatterFactory(IMoneyFormatter moneyFormatter) : IDealDetailsResultsFormatterFactory
{
    /// <summary>
    /// Used when no currency info is given, together with an empty unit name.
    /// </summary>
    private const int DefaultDigits = 2;

    public IDealDetailsResultsFormatter Create(IAssetInfo? currencyInfo, string? zeroValueText, decimal conversionRate) =>
        new Formatter(moneyFormatter, currencyInfo?.DisplayName ?? string.Empty, currencyInfo?.Digits ?? DefaultDigits, zeroValueText, conversionRate);

    private sealed class Formatter(IMoneyFormatter moneyFormatter, string units, int digits, string? zeroValueText, decimal conversionRate)
        : IDealDetailsResultsFormatter
    {
        public string FormatWithPrecisionAndPrefixAsSign(decimal value)
        {
            // A rate of 0 means no conversion; value 10 at rate 1.2 gives 12.
            var amount = conversionRate == 0m ? value : value * conversionRate;
            // The zero test uses the converted amount; with no zero text, zero goes to the money
            // formatter like any other amount.
            if (amount == 0m && zeroValueText != null)
                return zeroValueText;

            return moneyFormatter.FormatWithPrecisionAndPrefixAsSign(amount, units, digits);
        }
    }
}
