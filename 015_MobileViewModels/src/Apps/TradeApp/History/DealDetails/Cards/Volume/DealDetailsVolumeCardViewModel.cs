/*
 * Builds every display string once, in the constructor, from the deal's closed size. One formatted
 * size fills the requested, filled and opening fields, while plain amounts followed by an asset
 * name fill the USD and client buy/sell fields. The visibility flags are copied from the provider
 * at the same time and are not read again.
 */
using System.Globalization;
using Mobile.Domain.Deals;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.DealDetails.Volume;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Volume;

/// <summary>
/// The sizes of a closing deal: requested, filled and the position's size that it closed are all
/// the closed size; the USD volume is that size at the deal's base-to-USD rate. The client buys and
/// sells the base asset against the quote asset at the execution price.
/// </summary>
public sealed class DealDetailsVolumeCardViewModel : ViewModel, IDealDetailsVolumeCardViewModel
{
    public DealDetailsVolumeCardViewModel(IClosingLightDeal deal, IDealSizeFormatService dealSizeFormatService,
                                          IDealDetailsFieldsVisibilityProvider visibilityProvider,
                                          IBrokerSpecificStringsProvider brokerSpecificStringsProvider)
    {
        var size = dealSizeFormatService.FormatSize(deal.ClosedSize, deal.Symbol);
        RequestedSizeTitle = brokerSpecificStringsProvider.RequestedVolume;
        FilledSizeTitle = brokerSpecificStringsProvider.FilledVolume;
        OpeningSizeTitle = brokerSpecificStringsProvider.OpeningVolume;
        RequestedSizeValue = FilledSizeValue = OpeningSizeValue = size;
        // Both USD fields hold one amount. For example, a closed size of 10,000 at a rate of 1.08
        // gives "10,800 USD".
        ClosingUsdVolume = FilledUsdVolume = Amount(deal.ClosedSize.Value * deal.BaseToUsdConversionRate, "USD");

        var baseAmount = Amount(deal.ClosedSize.Value, deal.Symbol?.BaseAsset?.Name);
        // With no execution price the quote amount becomes 0, shown with the quote asset's name.
        var quoteAmount = Amount(deal.ClosedSize.Value * (deal.ExecutionPrice ?? 0m), deal.Symbol?.QuoteAsset?.Name);
        // For a buy the client gets the base amount and gives the quote amount; a sell swaps the
        // two.
        ClientBuysVolume = deal.TradeSide == TradeSide.Buy ? baseAmount : quoteAmount;
        ClientSellsVolume = deal.TradeSide == TradeSide.Buy ? quoteAmount : baseAmount;
        AreUsdVolumesVisible = visibilityProvider.AreUsdVolumesVisible;
        AreBuySellFieldsVisible = visibilityProvider.AreClientBuySellFieldsVisible;
    }

    public string FilledSizeTitle { get; }

    public string FilledSizeValue { get; }

    public string OpeningSizeValue { get; }

    public string OpeningSizeTitle { get; }

    public string ClosingUsdVolume { get; }

    public string RequestedSizeValue { get; }

    public string RequestedSizeTitle { get; }

    public string FilledUsdVolume { get; }

    public bool AreUsdVolumesVisible { get; }

    public bool AreBuySellFieldsVisible { get; }

    public string ClientBuysVolume { get; }

    public string ClientSellsVolume { get; }

    /// <summary>
    /// The format groups thousands and keeps at most two decimals, dropping trailing zeros. TrimEnd
    /// removes the space left when the asset name is null, so 1234.5 gives "1,234.5" in a culture
    /// with comma grouping.
    /// </summary>
    private static string Amount(decimal amount, string? assetName) => $"{amount.ToString("#,0.##", CultureInfo.CurrentCulture)} {assetName}".TrimEnd();
}
