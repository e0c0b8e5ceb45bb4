using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.ResultsAndFee;

public interface IDealDetailsResultsFormatterFactory
{
    /// <summary>
    /// currencyInfo gives the sign and the digits (none: no sign, two digits). zeroValueText, when
    /// given, replaces a zero amount. A non-zero conversionRate multiplies every amount first;
    /// zero keeps the amounts as they are.
    /// </summary>
    IDealDetailsResultsFormatter Create(IAssetInfo? currencyInfo, string? zeroValueText, decimal conversionRate);
}
