/*
 * Implements the shared market-order tab. It reads trade side, symbol, size, comment, stop loss
 * and LanmeTor settings from injected contexts, builds a market order command when the user places
 * the order, and reacts to the trade result. Placing goes through PlaceOrderCommand, which is
 * gated by CanPlaceMarketOrder and sets a busy flag that the trading service's CommandExecuted
 * event clears. A successful result completes the pending CreateOrderResult and starts after-order
 * navigation. While the tab is active, it keeps a position prototype registered with the chart
 * repository and selected in the tablet chart, and rebuilds that prototype whenever the symbol
 * changes.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Performance;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Sizes;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

/// <summary>
/// Not sealed: derived tabs override CreateMarketOrderCommand, AddMarketOrderParameters or
/// CanPlaceMarketOrder to change what is sent or when placing is allowed.
/// </summary>
public class NewMarketOrderTabViewModelBase : NewOrderBaseTabViewModel, INewMarketOrderTabViewModelBase
{
    /// <summary>
    /// Forwards the common contexts and factories to NewOrderBaseTabViewModel, passing
    /// EmptyValidator.Instance as its validator. It keeps the remaining dependencies in fields,
    /// then wires the command service, symbol-dependent child view models, commands and the
    /// position prototype.
    /// </summary>
    public NewMarketOrderTabViewModelBase(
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
        IMobileRelayCommandFactory mobileRelayCommandFactory
        ) :
        base(tradeSideContext,
            symbolContext,
            sizeContext,
            stopLossContext,
            commentContext,
            entryPriceContext,
            digitsInfoValueSourceFactory,
            symbolSelectorViewModelFactory,
            spotQuoteSubscriptionManager,
            symbolQuotesViewModelFactory,
            priceDeviationValueSourceFactory,
            dailyChangeValueSourceFactory,
            serverCommunicator,
            EmptyValidator.Instance,
            sizeWithExpectedMarginViewModelFactory,
            symbolStatusValueSourceFactory,
            symbolDailyChangeHighLowDescriptionValueSourceFactory,
            brokerSpecificStringsProvider,
            validationAdapterFactory
            )
    {
        // CreatePositionPrototype and SetAfterPlaceOrderNavigationActionIfNeeded, called later in
        // this constructor, read these fields, so they are assigned first.
        _orderExpiryContext = orderExpiryContext;
        _stopLossContext = stopLossContext;
        _lanmeTorContext = lanmeTorContext;
        _stopLimitRangeContext = stopLimitRangeContext;
        _isSignalLink = isSignalLink;
        _afterOrderPlaceNavigationService = afterOrderPlaceNavigationService;
        _afterPlaceOrderNavigationActionContext = afterPlaceOrderNavigationActionContext;
        _positionPrototypeFactory = positionPrototypeFactory;
        _highlightedChartPriceScrollableItemsRepository = highlightedChartPriceScrollableItemsRepository;
        _tabletFullScreenChartContext = tabletFullScreenChartContext;
        _signalDeepLinkCreator = signalDeepLinkCreator;
        _shareLinkService = shareLinkService;
        _marketOrderLanmeTorViewModelFactory = lanmeTorViewModelFactory;
        _marketOrderStopLossViewModelFactory = marketOrderStopLossViewModelFactory;
        _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
        using var _ = SystemTrace.Measure(() => $"{nameof(NewMarketOrderTabViewModelBase)} ctor");

        TradeCommandFactory = tradeCommandFactory;
        _tradingCommandService = tradingCommandService;
        // The handler stays subscribed for the tab's lifetime. Dispose removes it so the service
        // stops calling into a disposed tab.
        _tradingCommandService.CommandExecuted += OnTradingCommandServiceCommandExecuted;

        using (SystemTrace.Measure(() => "UpdateSymbolDependentViewModels()"))
        {
            // The CreateLanmeTorViewModel and CreateStopLossViewModel overrides read the factory
            // fields assigned above, so those assignments must come before this call.
            RecreateSymbolDependentViewModels();
        }

        // The command runs PlaceMarketOrder and asks CanPlaceMarketOrder whether it is available.
        // Side, symbol and sell-state changes call RaiseCanExecuteChanged so the button state is
        // re-evaluated.
        PlaceOrderCommand = navigationCommandFactory.Create(PlaceMarketOrder, CanPlaceMarketOrder);

        // The message is cached and recomputed only when OnSymbolStatusChanged refreshes it.
        _tabInfoMessage = this.CreateCalculatedField(nameof(TabInfoMessage), CalculateTabInfoMessage);

        var placeOrderButtonDescriptionForMarketOrderValueSource =
            placeOrderButtonDescriptionForMarketOrderValueSourceFactory.Create(
                symbolContext, 
                sizeContext, 
                tradeSideContext);
        // Wrapped for thread-safe binding. The tab owns this view model and disposes it in
        // Dispose.
        PlaceOrderButtonDescriptionViewModel = placeOrderButtonDescriptionForMarketOrderValueSource.ToThreadSafeViewModel();

        // Read once at construction. A later change to the context's Action is not picked up by
        // this tab.
        SetAfterPlaceOrderNavigationActionIfNeeded();

        // Created after the child view models exist. It is registered with the chart only when
        // OnActivated runs.
        _positionPrototype = CreatePositionPrototype();

        // Read once from the deep link creator. The share command's CanExecute uses this stored
        // value, so later changes in availability are not reflected.
        IsShareOrderEnabled = _signalDeepLinkCreator.IsAvailable;
        ShareOrderCommand = mobileRelayCommandFactory.Create(SharePosition, () => IsShareOrderEnabled);
    }

    /// <summary>
    /// Current size from the context, read at the moment the order command is built.
    /// </summary>
    private Size Size => SizeContext.Value;

    public override bool IsShareOrderEnabled { get; }

    public override IMobileCommand ShareOrderCommand { get; }

    public override string TabInfoMessage => _tabInfoMessage.Value;

    public override INavigationCommand PlaceOrderCommand { get; }

    public override IThreadSafeValueSourceViewModel<string> PlaceOrderButtonDescriptionViewModel { get; }

    public override CreateOrderTabKind TabKind => CreateOrderTabKind.Market;

    public override string Title => _brokerSpecificStringsProvider.MarketOrderTabTitle;

    public override string AnalyticScreenId => "NewMarketOrder";

    /// <summary>
    /// Registers the position prototype after the base activation has run. OnDeactivated removes it
    /// again.
    /// </summary>
    public override void OnActivated()
    {
        base.OnActivated();

        AddPositionPrototype();
    }

    public override void OnDeactivated()
    {
        base.OnDeactivated();

        RemovePositionPrototype();
    }

    /// <summary>
    /// Shares a deep link built from the current prototype, which belongs to the symbol the
    /// prototype was last created for.
    /// </summary>
    private void SharePosition()
    {
        _shareLinkService.Share(_signalDeepLinkCreator.CreateForPosition(_positionPrototype));
    }

    /// <summary>
    /// Paired with RemovePositionPrototype. The prototype is added to the highlighted chart items
    /// and selected in the tablet chart for the current symbol, while removal unselects every item
    /// for that symbol.
    /// </summary>
    private void AddPositionPrototype()
    {
        _highlightedChartPriceScrollableItemsRepository.Add(_positionPrototype);
        _tabletFullScreenChartContext.SelectItem(SymbolContext.Value, _positionPrototype);
    }

    private void RemovePositionPrototype()
    {
        _highlightedChartPriceScrollableItemsRepository.Remove(_positionPrototype);
        _tabletFullScreenChartContext.UnselectItemsFor(SymbolContext.Value);
    }

    /// <summary>
    /// The symbol is passed as a value, while side, size, stop loss, LanmeTor and comment are
    /// passed as contexts. This is why AfterSymbolChanged rebuilds the prototype.
    /// </summary>
    private INewPositionPrototype CreatePositionPrototype()
    {
        return _positionPrototypeFactory.Create(
            SymbolContext.Value,
            TradeSideContext,
            SizeContext,
            _stopLossContext,
            _lanmeTorContext,
            CommentContext);
    }

    /// <summary>
    /// Returns null unless the symbol status icon is Closed. For a Closed symbol it returns the
    /// market-closed message saying only pending orders are accepted.
    /// </summary>
    private string? CalculateTabInfoMessage()
    {
        return SymbolStatusContextValueSource.Value.SymbolStatusIcon != SymbolStatusIcon.Closed
            ? null
            : MobileStrings.MarketClosedOnlyPendingOrdersAreAccepted;
    }

    /// <summary>
    /// If the context has no action, the field keeps its default enum value, and that default is
    /// what NavigateTo receives after a successful order.
    /// </summary>
    private void SetAfterPlaceOrderNavigationActionIfNeeded()
    {
        if (_afterPlaceOrderNavigationActionContext.Action.HasValue)
        {
            _afterPlaceOrderNavigationAction = _afterPlaceOrderNavigationActionContext.Action.Value;
        }
    }

    /// <summary>
    /// Clears the busy flag for every result, so a failed order can be placed again. Only a Success
    /// completes the pending result and navigates.
    /// </summary>
    private void OnTradingCommandServiceCommandExecuted(ITradeCommand command, TradeOperationResult result)
    {
        _isExecutingCommand = false;

        if (result != TradeOperationResult.Success)
        {
            return;
        }

        // The values are read from the contexts when the result arrives, not when the order was
        // placed. TaskCompletionSource.TrySetResult does nothing if the task has already completed,
        // so only the first success completes the result for a context.
        _afterPlaceOrderNavigationActionContext.TaskCompletionSource?.TrySetResult(new CreateOrderResult(
            didCreateOrder: true,
            tabKind: TabKind,
            symbolId: SymbolContext.Value.Id,
            size: SizeContext.Value,
            tradeSide: TradeSideContext.Value,
            entryPrice: EntryPriceContext.Value,
            orderTriggerMethod: EntryPriceContext.OrderTriggerMethod,
            isExpiryEnabled: _orderExpiryContext.IsEnabled,
            expiryDateTime: _orderExpiryContext.ExpiryDateTime,
            comment: CommentContext.Value,
            stopLossIsEnabled: _stopLossContext.IsEnabled,
            stopLossPipsValue: _stopLossContext.PipsValue,
            stopLossIsTrailing: _stopLossContext.IsTrailing,
            stopLossTriggerMethod: _stopLossContext.TriggerMethod,
            stopLossIsGuaranteed: _stopLossContext.IsGuaranteed,
            lanmeTorIsEnabled: _lanmeTorContext.IsEnabled,
            lanmeTorPipsValue: _lanmeTorContext.PipsValue,
            stopLimitRange: _stopLimitRangeContext.Value));

        // Navigates with the action captured at construction, the current symbol name and the
        // context's close-screen service.
        _afterOrderPlaceNavigationService.NavigateTo(
            _afterPlaceOrderNavigationAction,
            SymbolContext.Value.Name,
            _afterPlaceOrderNavigationActionContext.CloseScreenService);
    }

    /// <summary>
    /// The base status handling runs first, then the cached message is refreshed so
    /// CalculateTabInfoMessage sees the new status.
    /// </summary>
    protected override void OnSymbolStatusChanged()
    {
        base.OnSymbolStatusChanged();

        _tabInfoMessage.Refresh();
    }

    /// <summary>
    /// Uses the market-order LanmeTor factory and passes the contexts themselves rather than their
    /// current values.
    /// </summary>
    protected override ISymbolLanmeTorViewModel CreateLanmeTorViewModel()
    {
        return _marketOrderLanmeTorViewModelFactory.Create(
            SymbolContext,
            TradeSideContext,
            _lanmeTorContext,
            SizeContext);
    }

    protected override ISymbolStopLossViewModel CreateStopLossViewModel()
    {
        return _marketOrderStopLossViewModelFactory.Create(
            SymbolContext,
            SizeContext,
            TradeSideContext,
            _stopLossContext);
    }

    /// <summary>
    /// Repeated taps do nothing while _isExecutingCommand is set. Only
    /// OnTradingCommandServiceCommandExecuted clears it.
    /// </summary>
    private void PlaceMarketOrder()
    {
        if (_isExecutingCommand)
        {
            return;
        }

        _isExecutingCommand = true;
        var orderCommand = CreateOrderCommand();
        _tradingCommandService.ExecuteCommandWithNotification(orderCommand);
    }

    /// <summary>
    /// Reads current values at the moment of placing. The method name is "SignalLink" when the tab
    /// was opened from a signal link, and "orderWindow" otherwise. LanmeTor is null when its view
    /// model is disabled; otherwise it is PipsValue.ToAbsDecimal().
    /// </summary>
    private IMarketOrderCommand CreateOrderCommand()
    {
        var tradeSide = TradeSideContext.Value;
        var symbol = SymbolContext.Value;
        var lanmeTor = LanmeTorViewModel.IsEnabled
            ? LanmeTorViewModel.PipsValue.ToAbsDecimal()
            : (decimal?)null;
        return CreateMarketOrderCommand(
            _isSignalLink ? "SignalLink" : "orderWindow",
            tradeSide,
            symbol,
            Size,
            GetStopLossProtection(),
            lanmeTor);
    }

    /// <summary>
    /// Returns null when stop loss is disabled. Otherwise it passes the absolute pips value,
    /// trigger method, and trailing and guaranteed flags to RelativeStopLoss.TryCreate.
    /// </summary>
    private RelativeStopLoss? GetStopLossProtection()
    {
        if (!StopLossViewModel.IsEnabled)
        {
            return null;
        }

        return RelativeStopLoss.TryCreate(
            StopLossViewModel.PipsValue.ToAbsDecimal(),
            StopLossViewModel.SelectedTriggerMethod.Value,
            StopLossViewModel.IsTrailingStopLoss,
            StopLossViewModel.IsGuaranteedStopLoss);
    }
    
    /// <summary>
    /// Default path: builds a MarketOrderParameter with VwapCalculationMode.Update and lets
    /// AddMarketOrderParameters extend it. It then asks TradeCommandFactory for the command.
    /// Overrides that fall back to this method keep the hook.
    /// </summary>
    protected virtual IMarketOrderCommand CreateMarketOrderCommand(
        string methodName,
        TradeSide tradeSide,
        ISymbol symbol,
        Size size,
        RelativeStopLoss? stopLoss,
        decimal? lanmeTor)
    {
        var parameter = new MarketOrderParameter(methodName, tradeSide, symbol, size, VwapCalculationMode.Update)
        {
            Comment = Comment,
            StopLoss = stopLoss,
            LanmeTorProtection = lanmeTor,
        };
        AddMarketOrderParameters(parameter);
        return TradeCommandFactory.CreateMarketOrderCommand(parameter);
    }
    
    /// <summary>
    /// Empty hook for subclasses. It is called only from the base CreateMarketOrderCommand, after
    /// comment, stop loss and LanmeTor are set.
    /// </summary>
    protected virtual void AddMarketOrderParameters(MarketOrderParameter parameter)
    { }

    /// <summary>
    /// After a symbol switch, the place command and sell state are re-evaluated and the prototype
    /// is rebuilt for the new symbol.
    /// </summary>
    protected override void AfterSymbolChanged()
    {
        base.AfterSymbolChanged();

        PlaceOrderCommand.RaiseCanExecuteChanged();
        HandleCanSellChanged();

        UpdatePositionPrototype();
    }

    /// <summary>
    /// While active, the old prototype is removed from the chart before disposal and the new one is
    /// added. While inactive, the new prototype waits for OnActivated to register it.
    /// </summary>
    private void UpdatePositionPrototype()
    {
        if (IsActivated)
        {
            RemovePositionPrototype();
        }

        _positionPrototype.Dispose();
        _positionPrototype = CreatePositionPrototype();

        if (IsActivated)
        {
            AddPositionPrototype();
        }
    }

    protected override void SymbolOnUpdated()
    {
        base.SymbolOnUpdated();

        HandleCanSellChanged();
    }

    /// <summary>
    /// Each sell-state change also refreshes the place command, because CanPlaceMarketOrder reads
    /// IsSellEnabled.
    /// </summary>
    protected override void HandleCanSellChanged()
    {
        base.HandleCanSellChanged();

        PlaceOrderCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Checks in order: no validation errors, a symbol status that allows a market order for the
    /// chosen side, and IsSellEnabled for a Sell. For example, a Sell with IsSellEnabled false
    /// returns false even with no errors, while a Buy skips that check.
    /// </summary>
    protected virtual bool CanPlaceMarketOrder()
    {
        if (HasErrors)
        {
            return false;
        }

        if (!SymbolStatusContextValueSource.Value.IsMarketOrderCreationAllowed(TradeSideContext.Value))
        {
            return false;
        }

        if (TradeSideContext.Value == TradeSide.Sell &&
            !IsSellEnabled)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// CanPlaceMarketOrder depends on the side, so a side change must refresh the command.
    /// </summary>
    protected override void OnTradeSideContextValueChanged()
    {
        base.OnTradeSideContextValueChanged();

        PlaceOrderCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Unsubscribes first so no trade result arrives during teardown. It then disposes the owned
    /// description view model and prototype, removes the prototype from the chart if the tab is
    /// active, and finally disposes the base.
    /// </summary>
    public override void Dispose()
    {
        _tradingCommandService.CommandExecuted -= OnTradingCommandServiceCommandExecuted;
        PlaceOrderButtonDescriptionViewModel.Dispose();
        _positionPrototype.Dispose();

        if (IsActivated)
        {
            RemovePositionPrototype();
        }

        base.Dispose();
    }

    private readonly IOrderExpiryContext _orderExpiryContext;
    private readonly IStopLossContext _stopLossContext;
    private readonly ILanmeTorContext _lanmeTorContext;
    private readonly IStopLimitRangeContext _stopLimitRangeContext;
    private readonly bool _isSignalLink;
    private readonly IAfterOrderPlaceNavigationService _afterOrderPlaceNavigationService;
    private readonly ITradingCommandService _tradingCommandService;
    private readonly IAfterPlaceOrderNavigationActionContext _afterPlaceOrderNavigationActionContext;
    private readonly IMarketOrderLanmeTorViewModelFactory _marketOrderLanmeTorViewModelFactory;
    private readonly IMarketOrderStopLossViewModelFactory _marketOrderStopLossViewModelFactory;
    private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
    /// <summary>
    /// Cached info message, refreshed by OnSymbolStatusChanged.
    /// </summary>
    private readonly ICalculatedField<string?> _tabInfoMessage;
    private readonly INewPositionPrototypeFactory _positionPrototypeFactory;
    private readonly IHighlightedChartPriceScrollableItemsRepository _highlightedChartPriceScrollableItemsRepository;
    private readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;
    private readonly ISignalDeepLinkCreator _signalDeepLinkCreator;
    private readonly IShareLinkService _shareLinkService;

    /// <summary>
    /// Protected so derived tabs can create other command types, such as the market range order
    /// command.
    /// </summary>
    protected readonly ITradeCommandFactory TradeCommandFactory;

    /// <summary>
    /// Set only at construction, and only when the context supplies an action.
    /// </summary>
    private AfterPlaceOrderNavigationAction _afterPlaceOrderNavigationAction;
    /// <summary>
    /// Busy flag: true from PlaceMarketOrder until the next CommandExecuted callback.
    /// </summary>
    private bool _isExecutingCommand;
    /// <summary>
    /// Replaced on each symbol change. The current instance is disposed before replacement and
    /// again in Dispose.
    /// </summary>
    private INewPositionPrototype _positionPrototype;
}
