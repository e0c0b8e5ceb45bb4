/*
 * Builds the detail cards of a copied deal. Each method reads what its card needs from the deal
 * and passes in the shared services captured by the primary constructor. The symbol and time cards
 * reuse the trading app's card types, while the volume, price, info and results cards are
 * copy-specific. The factory is a singleton without per-deal state, so every call returns a new
 * card that the caller owns.
 */
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Symbols;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.Info;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.Price;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.ResultsAndFee;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.Volume;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.ResultsAndFee;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Symbol;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Time;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.DealDetails.Info;
using Mobile.ViewModels.DealDetails.Price;
using Mobile.ViewModels.DealDetails.ResultsAndFee;
using Mobile.ViewModels.DealDetails.Symbol;
using Mobile.ViewModels.DealDetails.Time;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards;

/// <summary>
/// The cards of a copied deal's details: the copy deal's own info, price, volume and results cards, and the symbol and
/// time cards that the account's deal details show too.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICopyDealDetailsCardViewModelsFactory))]
public class CopyDealDetailsCardViewModelsFactory(ITradeSideLocalizationService tradeSideLocalizationService,
                                                  IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
                                                  IDealDetailsFieldsVisibilityProvider fieldsVisibilityProvider,
                                                  ICopySizeFormatter copySizeFormatter,
                                                  IMobileRelayCommandFactory mobileRelayCommandFactory,
                                                  IUserTimeOffsetService userTimeOffsetService,
                                                  IDealDetailsResultsFormatterFactory resultsFormatterFactory)
    : ICopyDealDetailsCardViewModelsFactory
{
    /// <summary>
    /// The direction shown is the deal's closing direction, taken from GetClosingDirection.
    /// </summary>
    public IDealDetailsSymbolCardViewModel CreateSymbolCard(ICopyDeal copyDeal) =>
        new DealDetailsSymbolCardViewModel(copyDeal.Symbol.Name, copyDeal.Symbol.Description, copyDeal.GetClosingDirection(), tradeSideLocalizationService,
            brokerSpecificStringsProvider);

    /// <summary>
    /// Volume is formatted with the copy size formatter, and visibility rules decide which of its
    /// fields show.
    /// </summary>
    public ICopyDealDetailsVolumeCardViewModel CreateVolumeCard(ICopyDeal copyDeal) =>
        new CopyDealDetailsVolumeCardViewModel(copyDeal, copySizeFormatter, fieldsVisibilityProvider, brokerSpecificStringsProvider);

    /// <summary>
    /// The price card takes the command factory; it receives no visibility provider, unlike the
    /// other cards.
    /// </summary>
    public IDealDetailsPriceCardViewModel CreatePriceCard(ICopyDeal copyDeal) => new CopyDealDetailsPriceCardViewModel(copyDeal, mobileRelayCommandFactory);

    public IDealDetailsInfoCardViewModel CreateInfoCard(ICopyDeal copyDeal) => new CopyDealDetailsInfoCardViewModel(copyDeal, fieldsVisibilityProvider);

    /// <summary>
    /// For a deal with a close position detail, the open time is that position's open time;
    /// otherwise the deal's own PositionOpenTime is used. Create and execution times come from the
    /// deal itself.
    /// </summary>
    public IDealDetailsTimeCardViewModel CreateTimeCard(ICopyDeal copyDeal) =>
        new DealDetailsTimeCardViewModel(copyDeal.ClosePositionDetail?.PositionOpenTime ?? copyDeal.PositionOpenTime, copyDeal.CreateTime,
            copyDeal.ExecutionTime, userTimeOffsetService, fieldsVisibilityProvider);

    /// <summary>
    /// The caller supplies the provider currency info, so results are formatted in that currency
    /// instead of one taken from the deal.
    /// </summary>
    public IDealDetailsResultsAndFeeCardViewModel CreateResultsCard(ICopyDeal copyDeal, IAssetInfo providerCurrencyInfo) =>
        new CopyDealDetailsResultsAndFeeCardViewModel(copyDeal, providerCurrencyInfo, resultsFormatterFactory, fieldsVisibilityProvider,
            brokerSpecificStringsProvider);
}
