/*
 * Formats each realised amount of one closing deal once, in the constructor, with a single
 * formatter for the deposit currency. The texts and visibility flags are fixed afterwards; nothing
 * is observed.
 */
using Mobile.Domain.Deals;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.DealDetails.ResultsAndFee;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.ResultsAndFee;

/// <summary>
/// The realised results of a closing deal in the deposit currency: swaps, each commission and fee,
/// gross and net profit. A zero swap shows as a dash, as on the copy deal's card.
/// </summary>
public sealed class DealDetailsResultsAndFeeCardViewModel : ViewModel, IDealDetailsResultsAndFeeCardViewModel
{
    public DealDetailsResultsAndFeeCardViewModel(IClosingLightDeal deal, IAssetInfo? depositCurrencyInfo,
                                                 IDealDetailsResultsFormatterFactory resultsFormatterFactory,
                                                 IDealDetailsFieldsVisibilityProvider visibilityProvider,
                                                 IBrokerSpecificStringsProvider brokerSpecificStringsProvider)
    {
        // No zero text and a rate of 0 mean amounts are formatted as stored and a zero amount
        // still prints as a number.
        var formatter = resultsFormatterFactory.Create(depositCurrencyInfo, null, 0m);
        // Only the swap line swaps zero for a dash; every other line prints a formatted zero.
        RealizedSwaps = deal.Swap == 0m ? "–" : formatter.FormatWithPrecisionAndPrefixAsSign(deal.Swap);
        // Each missing commission is formatted as zero.
        RealizedBrokerCommission = formatter.FormatWithPrecisionAndPrefixAsSign(deal.Commissions?.BrokerCommission ?? 0m);
        RealizedPartnerCommission = formatter.FormatWithPrecisionAndPrefixAsSign(deal.Commissions?.PartnerCommission ?? 0m);
        RealizedCopyTradingCommission = formatter.FormatWithPrecisionAndPrefixAsSign(deal.Commissions?.CopyTradingCommission ?? 0m);
        RealizedCurrencyConversionFee = formatter.FormatWithPrecisionAndPrefixAsSign(deal.PnlConversionFee);
        GrossRealizedPnL = formatter.FormatWithPrecisionAndPrefixAsSign(deal.GrossProfit);
        NetRealizedPnL = formatter.FormatWithPrecisionAndPrefixAsSign(deal.NetProfit);
        RealizedSwapsTitle = brokerSpecificStringsProvider.RealizedSwaps;
        // Visibility is read once, so a later change in the provider does not reach this card.
        AreSwapsVisible = visibilityProvider.AreSwapsVisible;
        AreCommissionsAndFeesVisible = visibilityProvider.AreCommissionsAndFeesVisible;
    }

    public string RealizedSwaps { get; }

    public string RealizedSwapsTitle { get; }

    public bool AreSwapsVisible { get; }

    public string RealizedBrokerCommission { get; }

    public string RealizedPartnerCommission { get; }

    public string RealizedCurrencyConversionFee { get; }

    public string RealizedCopyTradingCommission { get; }

    public bool AreCommissionsAndFeesVisible { get; }

    public string GrossRealizedPnL { get; }

    public string NetRealizedPnL { get; }
}
