using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.Volume;
using Mobile.ViewModels.DealDetails.Info;
using Mobile.ViewModels.DealDetails.Price;
using Mobile.ViewModels.DealDetails.ResultsAndFee;
using Mobile.ViewModels.DealDetails.Symbol;
using Mobile.ViewModels.DealDetails.Time;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards;

/// <summary>
/// Creates the cards of a copy deal's details page; the caller owns and disposes them.
/// </summary>
public interface ICopyDealDetailsCardViewModelsFactory
{
    IDealDetailsSymbolCardViewModel CreateSymbolCard(ICopyDeal copyDeal);

    ICopyDealDetailsVolumeCardViewModel CreateVolumeCard(ICopyDeal copyDeal);

    IDealDetailsPriceCardViewModel CreatePriceCard(ICopyDeal copyDeal);

    IDealDetailsInfoCardViewModel CreateInfoCard(ICopyDeal copyDeal);

    IDealDetailsTimeCardViewModel CreateTimeCard(ICopyDeal copyDeal);

    /// <summary>
    /// The results are shown in the provider's currency.
    /// </summary>
    IDealDetailsResultsAndFeeCardViewModel CreateResultsCard(ICopyDeal copyDeal, IAssetInfo providerCurrencyInfo);
}
