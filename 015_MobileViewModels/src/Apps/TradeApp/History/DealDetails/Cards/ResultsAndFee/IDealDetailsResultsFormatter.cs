namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.ResultsAndFee;

/// <summary>
/// Formats the amounts of a deal details results card, all with one currency and precision.
/// </summary>
public interface IDealDetailsResultsFormatter
{
    string FormatWithPrecisionAndPrefixAsSign(decimal value);
}
