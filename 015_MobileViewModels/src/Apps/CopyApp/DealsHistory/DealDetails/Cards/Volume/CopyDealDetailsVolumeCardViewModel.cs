using System.Globalization;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.Volume;

/// <summary>
/// The sizes of a copied deal: requested, filled and opening are all its filled volume in the symbol's lots; the USD
/// volume is the one the account server gives. The client buys and sells the base asset against its value at the
/// execution price (the account server names no quote asset).
/// </summary>
public sealed class CopyDealDetailsVolumeCardViewModel : ViewModel, ICopyDealDetailsVolumeCardViewModel
{
    public CopyDealDetailsVolumeCardViewModel(ICopyDeal deal, ICopySizeFormatter copySizeFormatter, IDealDetailsFieldsVisibilityProvider visibilityProvider,
                                              IBrokerSpecificStringsProvider brokerSpecificStringsProvider)
    {
        RequestedSizeTitle = brokerSpecificStringsProvider.RequestedVolume;
        FilledSizeTitle = brokerSpecificStringsProvider.FilledVolume;
        OpeningSizeTitle = brokerSpecificStringsProvider.OpeningVolume;
        RequestedSizeValue = FilledSizeValue = OpeningSizeValue = copySizeFormatter.Format(Size.FromVolume(deal.FilledVolume, deal.LotSize), deal.Symbol);
        ClosingUsdVolume = FilledUsdVolume = $"{deal.FilledUsdVolume.ToString("#,0.##", CultureInfo.CurrentCulture)} USD";

        var baseAmount = $"{deal.FilledVolume.ToString("#,0.##", CultureInfo.CurrentCulture)} {deal.Symbol.BaseAssetName}".TrimEnd();
        var quoteAmount = (deal.FilledVolume * deal.ExecutionPrice).ToString("#,0.##", CultureInfo.CurrentCulture);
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
}
