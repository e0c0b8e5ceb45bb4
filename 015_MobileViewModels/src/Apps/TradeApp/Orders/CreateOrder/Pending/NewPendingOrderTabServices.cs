using System;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Orders.Factories;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

/// <summary>
/// The shared services of the limit, stop and stop-limit tabs, taken from the container in one piece so each tab's
/// constructor lists only the contexts its factory hands in.
/// </summary>
public sealed record NewPendingOrderTabServices(
    Func<ISymbolContext, IDigitsInfoValueSource> DigitsInfoValueSourceFactory,
    Func<ISymbolContext, ISymbolSelectorViewModel> SymbolSelectorViewModelFactory,
    ISpotQuoteSubscriptionManager SpotQuoteSubscriptionManager,
    IThreadSafeSymbolQuotesViewModelFactory SymbolQuotesViewModelFactory,
    IPriceDeviationValueSourceFactory PriceDeviationValueSourceFactory,
    Func<IValueSourcePerDependency<PriceDeviation?>, IDailyChangeValueSourceViewModel> DailyChangeValueSourceFactory,
    IServerCommunicator ServerCommunicator,
    ISizeWithExpectedMarginViewModelFactory SizeWithExpectedMarginViewModelFactory,
    Func<ISymbolContext, ISymbolStatusValueSource> SymbolStatusValueSourceFactory,
    Func<ISymbolContext, ISymbolDailyChangeHighLowDescriptionContextValueSource> SymbolDailyChangeHighLowDescriptionValueSourceFactory,
    IBrokerSpecificStringsProvider BrokerSpecificStringsProvider,
    IValidationAdapterFactory ValidationAdapterFactory,
    Func<ISymbolContext, IContext<TradeSide>, IEntryPriceContext, PendingOrderType, EntryPriceViewModel> EntryPriceViewModelFactory,
    IEntryPriceViewModelDefaultPriceService EntryPriceDefaultPriceService,
    ICanExecutePendingOrderCalculatorFactory CanExecutePendingOrderCalculatorFactory,
    ICreateOrderStopLossViewModelFactory StopLossViewModelFactory,
    ISymbolStopLossValidatorFactory StopLossValidatorFactory,
    ICreateOrderLanmeTorViewModelFactory LanmeTorViewModelFactory,
    ISymbolLanmeTorViewModelValidatorFactory LanmeTorValidatorFactory,
    IPlaceOrderButtonDescriptionForPendingOrderValueSourceFactory PlaceOrderButtonDescriptionFactory,
    IOrderPrototypeFactory OrderPrototypeFactory,
    IHighlightedChartPriceScrollableItemsRepository HighlightedChartPriceScrollableItemsRepository,
    ITabletFullScreenChartContext TabletFullScreenChartContext,
    IOrderCommandFactory OrderCommandFactory,
    ITradingCommandService TradingCommandService,
    INavigationCommandFactory NavigationCommandFactory,
    IAfterOrderPlaceNavigationService AfterOrderPlaceNavigationService,
    ISignalDeepLinkCreator SignalDeepLinkCreator,
    IShareLinkService ShareLinkService,
    IMobileRelayCommandFactory MobileRelayCommandFactory,
    IPendingOrderExpiryValidator PendingOrderExpiryValidator);
