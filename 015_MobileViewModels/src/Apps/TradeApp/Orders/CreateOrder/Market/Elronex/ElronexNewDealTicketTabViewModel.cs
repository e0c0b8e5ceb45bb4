using System;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market.Elronex;

/// <summary>
/// The deal ticket that takes the market tab's place for Elronex brokers: the plain market order ticket of the base
/// class (stop loss, take profit, chart preview, sharing), without the maximum price range control.
/// </summary>
[Export(InstanceKind.Factory, typeof(IElronexNewDealTicketTabViewModel))]
public sealed class ElronexNewDealTicketTabViewModel(
    IContext<TradeSide> tradeSideContext,
    ISymbolContext symbolContext,
    ISizeContext sizeContext,
    ICommentContext commentContext,
    IEntryPriceContext entryPriceContext,
    IOrderExpiryContext orderExpiryContext,
    IStopLossContext stopLossContext,
    ILanmeTorContext lanmeTorContext,
    IStopLimitRangeContext stopLimitRangeContext,
    bool isSignalLink,
    Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
    Func<ISymbolContext, ISymbolSelectorViewModel> symbolSelectorViewModelFactory,
    IMarketOrderLanmeTorViewModelFactory lanmeTorViewModelFactory,
    IMarketOrderStopLossViewModelFactory marketOrderStopLossViewModelFactory,
    ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
    IThreadSafeSymbolQuotesViewModelFactory symbolQuotesViewModelFactory,
    IPriceDeviationValueSourceFactory priceDeviationValueSourceFactory,
    Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
    Func<IValueSourcePerDependency<PriceDeviation?>, IDailyChangeValueSourceViewModel> dailyChangeValueSourceFactory,
    IServerCommunicator serverCommunicator,
    ITradeCommandFactory tradeCommandFactory,
    ITradingCommandService tradingCommandService,
    IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
    ISizeWithExpectedMarginViewModelFactory sizeWithExpectedMarginViewModelFactory,
    INavigationCommandFactory navigationCommandFactory,
    Func<ISymbolContext, ISymbolDailyChangeHighLowDescriptionContextValueSource> symbolDailyChangeHighLowDescriptionValueSourceFactory,
    IAfterOrderPlaceNavigationService afterOrderPlaceNavigationService,
    IPlaceOrderButtonDescriptionForMarketOrderValueSourceFactory placeOrderButtonDescriptionForMarketOrderValueSourceFactory,
    IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext,
    INewPositionPrototypeFactory positionPrototypeFactory,
    IHighlightedChartPriceScrollableItemsRepository highlightedChartPriceScrollableItemsRepository,
    ITabletFullScreenChartContext tabletFullScreenChartContext,
    IValidationAdapterFactory validationAdapterFactory,
    ISignalDeepLinkCreator signalDeepLinkCreator,
    IShareLinkService shareLinkService,
    IMobileRelayCommandFactory mobileRelayCommandFactory)
    : NewMarketOrderTabViewModelBase(tradeSideContext, symbolContext, sizeContext, commentContext, entryPriceContext, orderExpiryContext,
        stopLossContext, lanmeTorContext, stopLimitRangeContext, isSignalLink, digitsInfoValueSourceFactory,
        symbolSelectorViewModelFactory, lanmeTorViewModelFactory, marketOrderStopLossViewModelFactory,
        spotQuoteSubscriptionManager, symbolQuotesViewModelFactory, priceDeviationValueSourceFactory,
        symbolStatusValueSourceFactory, dailyChangeValueSourceFactory, serverCommunicator, tradeCommandFactory,
        tradingCommandService, brokerSpecificStringsProvider, sizeWithExpectedMarginViewModelFactory,
        navigationCommandFactory, symbolDailyChangeHighLowDescriptionValueSourceFactory,
        afterOrderPlaceNavigationService, placeOrderButtonDescriptionForMarketOrderValueSourceFactory,
        afterPlaceOrderNavigationActionContext, positionPrototypeFactory,
        highlightedChartPriceScrollableItemsRepository, tabletFullScreenChartContext, validationAdapterFactory,
        signalDeepLinkCreator, shareLinkService, mobileRelayCommandFactory),
        IElronexNewDealTicketTabViewModel;
