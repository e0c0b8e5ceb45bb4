/*
 * Builds the market-order tab variant that adds a market range control on top of the shared
 * market-order tab. The constructor passes every dependency except the range factory to
 * NewMarketOrderTabViewModelBase. It then creates the range view model from the symbol, trade side
 * and size contexts and registers it for validation. When an order is placed, the base tab calls
 * the overridden CreateMarketOrderCommand. That override picks the plain market order path or a
 * market range order, depending on whether the range control is enabled. Dispose releases the
 * range view model before the base tab's own resources.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.MarketRange;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;
using System;
using Core.Tools.Performance;
using Mobile.ViewModels.Commands;
using Mobile.Domain.Connection;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Protection;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Sizes;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

/// <summary>
/// The tab owns the market range view model it creates, so whoever obtains it through this export
/// must call Dispose to release that child.
/// </summary>
[Export(InstanceKind.Factory, typeof(INewMarketOrderTabViewModel))]
public sealed class NewMarketOrderTabViewModel : NewMarketOrderTabViewModelBase, INewMarketOrderTabViewModel
{
    /// <summary>
    /// Takes the same parameters as the base tab plus marketRangeViewModelFactory, which is the
    /// only one used here and not forwarded.
    /// </summary>
    public NewMarketOrderTabViewModel(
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
        ICreateOrderMarketRangeViewModelFactory marketRangeViewModelFactory,
        IMarketOrderLanmeTorViewModelFactory lanmeTorViewModelFactory,
        IMarketOrderStopLossViewModelFactory stopLossViewModelFactory,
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
        IMobileRelayCommandFactory mobileRelayCommandFactory
        ) :
        base(tradeSideContext,
            symbolContext,
            sizeContext,
            commentContext,
            entryPriceContext,
            orderExpiryContext,
            stopLossContext,
            lanmeTorContext,
            stopLimitRangeContext,
            isSignalLink,
            digitsInfoValueSourceFactory,
            symbolSelectorViewModelFactory,
            lanmeTorViewModelFactory,
            stopLossViewModelFactory,
            spotQuoteSubscriptionManager,
            symbolQuotesViewModelFactory,
            priceDeviationValueSourceFactory,
            symbolStatusValueSourceFactory,
            dailyChangeValueSourceFactory,
            serverCommunicator,
            tradeCommandFactory,
            tradingCommandService,
            brokerSpecificStringsProvider,
            sizeWithExpectedMarginViewModelFactory,
            navigationCommandFactory,
            symbolDailyChangeHighLowDescriptionValueSourceFactory,
            afterOrderPlaceNavigationService,
            placeOrderButtonDescriptionForMarketOrderValueSourceFactory,
            afterPlaceOrderNavigationActionContext,
            positionPrototypeFactory,
            highlightedChartPriceScrollableItemsRepository,
            tabletFullScreenChartContext,
            validationAdapterFactory,
            signalDeepLinkCreator,
            shareLinkService,
            mobileRelayCommandFactory)
    {
        // The measurement covers only this constructor body, because the base constructor has
        // already run before it starts.
        using var _ = SystemTrace.Measure(() => $"{nameof(NewMarketOrderTabViewModel)} ctor");

        // MarketRangeViewModel is assigned only here, so it is still null while the base
        // constructors run. CreateMarketOrderCommand reads it and must not be reached from them.
        MarketRangeViewModel = marketRangeViewModelFactory.Create(
            SymbolContext,
            tradeSideContext,
            sizeContext);

        // Registers the range control as a validation child. It then refreshes the control's
        // errors so its current state is computed right after registration.
        AddChildrenForValidation(MarketRangeViewModel);
        MarketRangeViewModel.RefreshErrors();
    }
    
    /// <summary>
    /// Created once in the constructor and disposed in Dispose. It is not replaced when the symbol
    /// changes.
    /// </summary>
    public IMarketRangeViewModel MarketRangeViewModel { get; }

    /// <summary>
    /// Constant true: the range control is always shown, whether or not it is enabled for the
    /// order.
    /// </summary>
    public bool IsMarketRangeVisible => true;

    /// <summary>
    /// Called by the base tab when the order is placed. If the range control is disabled, the base
    /// path builds a plain MarketOrderParameter. Otherwise a MarketRangeOrderParameter carries the
    /// range value and a base slippage price. For example, a Buy with the range enabled uses
    /// GetBaseSlippagePrice(TradeSide.Buy) on the chosen symbol.
    /// </summary>
    protected override IMarketOrderCommand CreateMarketOrderCommand(
        string methodName, 
        TradeSide tradeSide, 
        ISymbol symbol, 
        Size size, 
        RelativeStopLoss? stopLoss, 
        decimal? lanmeTor)
    {
        // Read before the enabled check, but used only on the market range path.
        var marketRange = MarketRangeViewModel.Value;

        if (!MarketRangeViewModel.IsEnabled)
        {
            return base.CreateMarketOrderCommand(methodName, tradeSide, symbol, size, stopLoss, lanmeTor);
        }

        // Carries the same comment, stop loss and LanmeTor values as the base path. Unlike the
        // base path, no AddMarketOrderParameters hook runs for this parameter. The command comes
        // from CreateMarketRangeOrderCommand instead.
        var parameter = new MarketRangeOrderParameter(
            methodName,
            tradeSide,
            symbol,
            size,
            symbol.GetBaseSlippagePrice(tradeSide),
            marketRange,
            VwapCalculationMode.Update)
        {
            Comment = Comment,
            StopLoss = stopLoss,
            LanmeTorProtection = lanmeTor,
        };

        return TradeCommandFactory.CreateMarketRangeOrderCommand(parameter);
    }

    /// <summary>
    /// Disposes the owned range view model first, then lets the base tab release its subscriptions,
    /// description view model and position prototype.
    /// </summary>
    public override void Dispose()
    {
        MarketRangeViewModel.Dispose();
        base.Dispose();
    }
}
