/*
 * Drives a pending order tab from construction to placement. The constructor builds the child view
 * models, calculator, order prototype and commands, then subscribes to context events that Dispose
 * removes again. OnActivated seeds an empty entry price and adds the prototype to the chart;
 * OnDeactivated removes it. PlaceOrder sends one command at a time and keeps it in _placedCommand
 * until OnCommandExecuted sees its result. A failure reopens placing, while success completes the
 * page's result and navigates.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

/// <summary>
/// Base of the limit, stop and stop-limit tabs of the new order page; they differ only in their order type. The
/// entry price, expiry and stop-limit range live in the page's shared contexts. While the tab is active the order
/// being prepared is drawn on the chart. The place command sends the order built from the contexts when the pending
/// order calculator allows it; once the server accepts that order, the page's result is completed and the page
/// navigates on.
/// </summary>
public abstract class NewPendingOrderTabViewModelBase : NewOrderBaseTabViewModel
{
    /// <summary>
    /// Selects the command PlaceOrder builds: Limit and Stop have their own calls, and every other
    /// value builds a stop-limit order.
    /// </summary>
    private readonly PendingOrderType _pendingOrderType;
    private readonly IStopLossContext _stopLossContext;
    private readonly ILanmeTorContext _lanmeTorContext;
    private readonly IOrderExpiryContext _orderExpiryContext;
    private readonly IStopLimitRangeContext _stopLimitRangeContext;
    private readonly bool _isSignalLink;
    private readonly IAfterPlaceOrderNavigationActionContext _afterPlaceOrderNavigationActionContext;
    /// <summary>
    /// Owned by this tab: created in the constructor with the page's contexts and disposed in
    /// Dispose.
    /// </summary>
    private readonly ICanExecutePendingOrderCalculator _canExecuteCalculator;
    /// <summary>
    /// Wraps the entry price context for the stop loss and LanmeTor view models built in the Create
    /// overrides.
    /// </summary>
    private readonly EntryPriceContextValueSource _entryPriceValueSource;
    /// <summary>
    /// Built from the same contexts the place command reads, so what the chart draws and what
    /// ShareOrder links match the order that would be sent.
    /// </summary>
    private readonly IOrderPrototype _orderPrototype;
    /// <summary>
    /// Set from the moment PlaceOrder sends a command until OnCommandExecuted receives that
    /// command's result. While it is set, CanPlaceOrder is false, so a second tap can't send a
    /// duplicate.
    /// </summary>
    private ITradeCommand? _placedCommand;

    /// <summary>
    /// The base gets EmptyValidator.Instance. This tab's own checks come from the calculator, the
    /// entry price view model and the stop loss and LanmeTor validators created in the overrides
    /// below.
    /// </summary>
    protected NewPendingOrderTabViewModelBase(
        PendingOrderType pendingOrderType,
        IContext<TradeSide> tradeSideContext,
        ISymbolContext symbolContext,
        ISizeContext sizeContext,
        ICommentContext commentContext,
        IEntryPriceContext entryPriceContext,
        IStopLossContext stopLossContext,
        ILanmeTorContext lanmeTorContext,
        IOrderExpiryContext orderExpiryContext,
        IStopLimitRangeContext stopLimitRangeContext,
        bool isSignalLink,
        IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext,
        NewPendingOrderTabServices services)
        : base(tradeSideContext,
            symbolContext,
            sizeContext,
            stopLossContext,
            commentContext,
            entryPriceContext,
            services.DigitsInfoValueSourceFactory,
            services.SymbolSelectorViewModelFactory,
            services.SpotQuoteSubscriptionManager,
            services.SymbolQuotesViewModelFactory,
            services.PriceDeviationValueSourceFactory,
            services.DailyChangeValueSourceFactory,
            services.ServerCommunicator,
            EmptyValidator.Instance,
            services.SizeWithExpectedMarginViewModelFactory,
            services.SymbolStatusValueSourceFactory,
            services.SymbolDailyChangeHighLowDescriptionValueSourceFactory,
            services.BrokerSpecificStringsProvider,
            services.ValidationAdapterFactory)
    {
        // Services and the context fields are assigned before RecreateSymbolDependentViewModels
        // runs, so any override it reaches finds them set.
        Services = services;
        _pendingOrderType = pendingOrderType;
        _stopLossContext = stopLossContext;
        _lanmeTorContext = lanmeTorContext;
        _orderExpiryContext = orderExpiryContext;
        _stopLimitRangeContext = stopLimitRangeContext;
        _isSignalLink = isSignalLink;
        _afterPlaceOrderNavigationActionContext = afterPlaceOrderNavigationActionContext;

        RecreateSymbolDependentViewModels();

        _canExecuteCalculator = services.CanExecutePendingOrderCalculatorFactory.Create(symbolContext, tradeSideContext, sizeContext,
            entryPriceContext, stopLossContext, lanmeTorContext, orderExpiryContext, stopLimitRangeContext, SymbolStatusContextValueSource);
        // Set right after creation because the factory takes no order type; the calculator would
        // otherwise check with its default type.
        _canExecuteCalculator.PendingOrderType = pendingOrderType;
        // The button runs PlaceOrder and is enabled by CanPlaceOrder; both are this class's
        // private methods.
        PlaceOrderCommand = services.NavigationCommandFactory.Create(PlaceOrder, CanPlaceOrder);

        // Built for this tab's order type but on the shared entry price context, so the limit,
        // stop and stop-limit tabs edit one price.
        EntryPriceViewModel = services.EntryPriceViewModelFactory(symbolContext, tradeSideContext, entryPriceContext, pendingOrderType);
        // Its validation is tracked by this tab; CanPlaceOrder also requires HasErrors to be
        // false.
        AddChildrenForValidation(EntryPriceViewModel);
        _entryPriceValueSource = new EntryPriceContextValueSource(entryPriceContext);

        PlaceOrderButtonDescriptionViewModel = services.PlaceOrderButtonDescriptionFactory
            .Create(pendingOrderType, tradeSideContext, symbolContext, sizeContext)
            .ToThreadSafeViewModel();
        // Disposed in Dispose if the factory's object is disposable; it is added to the chart only
        // while the tab is active.
        _orderPrototype = services.OrderPrototypeFactory.Create(pendingOrderType, symbolContext, tradeSideContext, sizeContext,
            entryPriceContext, stopLossContext, lanmeTorContext);

        // Fixed at construction; the share command's can-execute returns this stored value.
        IsShareOrderEnabled = services.SignalDeepLinkCreator.IsAvailable;
        ShareOrderCommand = services.MobileRelayCommandFactory.Create(ShareOrder, () => IsShareOrderEnabled);

        // Every trade command's result arrives here, including other screens'; OnCommandExecuted
        // ignores all but this tab's own.
        services.TradingCommandService.CommandExecuted += OnCommandExecuted;
        // Anything the calculator reads may change whether the order can be placed.
        EntryPriceContext.ValueChanged += RaisePlaceOrderCanExecuteChanged;
        SizeContext.ValueChanged += RaisePlaceOrderCanExecuteChanged;
        _orderExpiryContext.IsEnabledChanged += RaisePlaceOrderCanExecuteChanged;
        _orderExpiryContext.ExpiryDateTimeChanged += RaisePlaceOrderCanExecuteChanged;
        _stopLimitRangeContext.ValueChanged += RaisePlaceOrderCanExecuteChanged;
        // Expiry and range changes also refresh the properties bound to them, since those are read
        // straight through the contexts.
        _orderExpiryContext.IsEnabledChanged += OnExpiryChanged;
        _orderExpiryContext.ExpiryDateTimeChanged += OnExpiryChanged;
        _stopLimitRangeContext.ValueChanged += OnStopLimitRangeChanged;
    }

    protected NewPendingOrderTabServices Services { get; }

    public IEntryPriceViewModel EntryPriceViewModel { get; }

    public override bool IsShareOrderEnabled { get; }

    public override IMobileCommand ShareOrderCommand { get; }

    public override INavigationCommand PlaceOrderCommand { get; }

    public override IThreadSafeValueSourceViewModel<string> PlaceOrderButtonDescriptionViewModel { get; }

    /// <summary>
    /// Whether the order expires; turning it on sets the expiry to the expiry context's default.
    /// </summary>
    public bool IsExpiryEnabled
    {
        get => _orderExpiryContext.IsEnabled;
        set => _orderExpiryContext.IsEnabled = value;
    }

    /// <summary>
    /// The expiry's day in the user's time; a day picked keeps the expiry's time.
    /// </summary>
    public DateTime ExpiryDate
    {
        // Setting a day keeps the time: with the expiry at 14:30, picking another day gives that
        // day at 14:30.
        get => _orderExpiryContext.ExpiryDateTime.Date;
        set => _orderExpiryContext.ExpiryDateTime = value.Date + ExpiryTime;
    }

    /// <summary>
    /// The expiry's time of day in the user's time.
    /// </summary>
    public TimeSpan ExpiryTime
    {
        // Setting a time keeps the day: with the expiry at 14:30, setting 09:15 moves it to 09:15
        // the same day.
        get => _orderExpiryContext.ExpiryDateTime.TimeOfDay;
        set => _orderExpiryContext.ExpiryDateTime = ExpiryDate + value;
    }

    /// <summary>
    /// The expiry validator's messages (a day before today, a time of today not a minute ahead), which keep the order
    /// from being placed; null while the expiry is off.
    /// </summary>
    public string? ExpiryDateError => Services.PendingOrderExpiryValidator.ValidateDate(IsExpiryEnabled, ExpiryDate);

    /// <summary>
    /// Like ExpiryDateError but for the time part. Both are raised again by OnExpiryChanged
    /// whenever the expiry changes.
    /// </summary>
    public string? ExpiryTimeError => Services.PendingOrderExpiryValidator.ValidateTime(IsExpiryEnabled, ExpiryDate, ExpiryTime);

    /// <summary>
    /// The pips past the stop price within which a stop-limit order may fill.
    /// </summary>
    public decimal StopLimitRange
    {
        get => _stopLimitRangeContext.Value;
        set => _stopLimitRangeContext.Value = value;
    }

    /// <summary>
    /// An empty entry price starts at the price a market order would get now.
    /// </summary>
    public override void OnActivated()
    {
        base.OnActivated();

        // Runs on every activation but changes nothing once a price exists, so switching tabs
        // keeps the user's price. With no symbol or no default price, the entry stays empty and
        // PlaceOrder sends nothing.
        if (EntryPriceContext.Value.Value is null && SymbolContext.Value is { } symbol &&
            Services.EntryPriceDefaultPriceService.GetDefaultPrice(symbol, TradeSideContext.Value) is { } defaultPrice)
        {
            EntryPriceContext.Value = new EntryPrice(defaultPrice);
        }

        // The prototype stays highlighted and selected in the full-screen chart until
        // OnDeactivated, or Dispose while active, removes it.
        Services.HighlightedChartPriceScrollableItemsRepository.Add(_orderPrototype);
        Services.TabletFullScreenChartContext.SelectItem(SymbolContext.Value, _orderPrototype);
    }

    public override void OnDeactivated()
    {
        base.OnDeactivated();

        RemoveOrderPrototype();
    }

    /// <summary>
    /// The pending-order validator is given the entry price context, and the view model gets the
    /// entry price source, rather than the live quote.
    /// </summary>
    protected override ISymbolLanmeTorViewModel CreateLanmeTorViewModel() =>
        (ISymbolLanmeTorViewModel)Services.LanmeTorViewModelFactory.Create(SymbolContext, SizeContext, TradeSideContext, _lanmeTorContext,
            Services.LanmeTorValidatorFactory.CreateValidatorForPendingOrder(SymbolContext, TradeSideContext, EntryPriceContext),
            _entryPriceValueSource);

    /// <summary>
    /// Its errors show from the start (as the market tab's range does): a stop loss on at 0 pips says why the order
    /// cannot be placed.
    /// </summary>
    protected override ISymbolStopLossViewModel CreateStopLossViewModel()
    {
        var stopLossViewModel = (ISymbolStopLossViewModel)Services.StopLossViewModelFactory.Create(TradeSideContext,
            new SymbolStopLossViewModelValidator(
                Services.StopLossValidatorFactory.CreateNewPendingOrderValidator(SymbolContext, TradeSideContext, EntryPriceContext)),
            _entryPriceValueSource, SymbolContext, SizeContext, _stopLossContext);
        stopLossViewModel.RefreshErrors();
        return stopLossViewModel;
    }

    protected override void HandleCanSellChanged()
    {
        base.HandleCanSellChanged();

        // PlaceOrderCommand is assigned partway through this class's constructor, so a call
        // arriving before then finds it null and is skipped.
        PlaceOrderCommand?.RaiseCanExecuteChanged();
    }

    protected override void OnTradeSideContextValueChanged()
    {
        base.OnTradeSideContextValueChanged();

        // A side change can flip the sell condition in CanPlaceOrder.
        PlaceOrderCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// All four conditions must hold. For example, a Sell with IsSellEnabled false is refused even
    /// with no errors. Any order is refused while an earlier one still waits for its result.
    /// </summary>
    private bool CanPlaceOrder() =>
        _placedCommand is null &&
        !HasErrors &&
        (TradeSideContext.Value != TradeSide.Sell || IsSellEnabled) &&
        _canExecuteCalculator.CanPlaceOrder();

    private void PlaceOrder()
    {
        var symbol = SymbolContext.Value;
        // Checked again so a call that skips the command's can-execute still cannot send a
        // duplicate or invalid order. Without an entry price, nothing is sent.
        if (!CanPlaceOrder() || EntryPriceContext.Value.Value is not { } entryPrice)
        {
            return;
        }

        // isSignalLink only changes the method name sent with the order.
        var methodName = _isSignalLink ? MethodNames.SignalLink : MethodNames.OrderWindow;
        // The entered price is paired with the symbol's digits info to form the order's price.
        var price = new Quote(symbol.DigitsInfo, entryPrice);
        var size = SizeContext.Value;
        var tradeSide = TradeSideContext.Value;
        var triggerMethod = EntryPriceContext.OrderTriggerMethod;
        // The expiry goes out in UTC, while ExpiryDate and ExpiryTime show the user's time.
        var expiration = _orderExpiryContext.UtcExpiryDateTime;
        var stopLoss = _stopLossContext.CreateProtection();
        var lanmeTor = _lanmeTorContext.CreateProtection();
        var factory = Services.OrderCommandFactory;

        // Limit orders take no trigger method; stop orders add it; every other type adds the
        // trigger method and the stop-limit range.
        _placedCommand = _pendingOrderType switch
        {
            PendingOrderType.Limit => factory.CreateLimitPendingOrderCommand(methodName, symbol, size, price, tradeSide, expiration,
                Comment, stopLoss, lanmeTor),
            PendingOrderType.Stop => factory.CreateStopPendingOrderCommand(methodName, symbol, size, price, triggerMethod, tradeSide,
                expiration, Comment, stopLoss, lanmeTor),
            _ => factory.CreateStopLimitPendingOrderCommand(methodName, symbol, size, price, triggerMethod, tradeSide, expiration,
                Comment, stopLoss, lanmeTor, _stopLimitRangeContext.Value)
        };
        // The command is stored before it runs, so the button turns off at once. A result raised
        // during the call below is also matched by OnCommandExecuted.
        PlaceOrderCommand.RaiseCanExecuteChanged();
        Services.TradingCommandService.ExecuteCommandWithNotification(_placedCommand);
    }

    /// <summary>
    /// Only the result of this tab's own order counts. A failed order may be placed again; an accepted one completes
    /// the page's result with the values in the contexts and runs the page's after-order navigation.
    /// </summary>
    private void OnCommandExecuted(ITradeCommand command, TradeOperationResult result)
    {
        if (command != _placedCommand)
        {
            return;
        }

        // Cleared on any result of this command, so after a failure the user can place again with
        // the same values.
        _placedCommand = null;
        PlaceOrderCommand.RaiseCanExecuteChanged();
        if (result != TradeOperationResult.Success)
        {
            return;
        }

        // With no task to complete, nothing is set. TrySetResult leaves an already completed task
        // unchanged. The values are read from the contexts at the time the result arrives.
        _afterPlaceOrderNavigationActionContext.TaskCompletionSource?.TrySetResult(new CreateOrderResult(true, TabKind,
            SymbolContext.Value.Id, SizeContext.Value, TradeSideContext.Value, EntryPriceContext.Value,
            EntryPriceContext.OrderTriggerMethod, _orderExpiryContext.IsEnabled, _orderExpiryContext.ExpiryDateTime,
            CommentContext.Value, _stopLossContext.IsEnabled, _stopLossContext.PipsValue, _stopLossContext.IsTrailing,
            _stopLossContext.TriggerMethod, _stopLossContext.IsGuaranteed, _lanmeTorContext.IsEnabled,
            _lanmeTorContext.PipsValue, _stopLimitRangeContext.Value));
        // With no action in the context, the navigation gets the action type's default value.
        Services.AfterOrderPlaceNavigationService.NavigateTo(_afterPlaceOrderNavigationActionContext.Action ?? default,
            SymbolContext.Value.Name, _afterPlaceOrderNavigationActionContext.CloseScreenService);
    }

    /// <summary>
    /// Links the current prototype whether or not the order could be placed, since the share
    /// command checks only IsShareOrderEnabled.
    /// </summary>
    private void ShareOrder() => Services.ShareLinkService.Share(Services.SignalDeepLinkCreator.CreateForOrder(_orderPrototype));

    private void RaisePlaceOrderCanExecuteChanged() => PlaceOrderCommand.RaiseCanExecuteChanged();

    /// <summary>
    /// All five read the expiry context, so any change to it refreshes every one, including both
    /// error texts.
    /// </summary>
    private void OnExpiryChanged()
    {
        RaisePropertyChanged(nameof(IsExpiryEnabled));
        RaisePropertyChanged(nameof(ExpiryDate));
        RaisePropertyChanged(nameof(ExpiryTime));
        RaisePropertyChanged(nameof(ExpiryDateError));
        RaisePropertyChanged(nameof(ExpiryTimeError));
    }

    private void OnStopLimitRangeChanged() => RaisePropertyChanged(nameof(StopLimitRange));

    private void RemoveOrderPrototype()
    {
        Services.HighlightedChartPriceScrollableItemsRepository.Remove(_orderPrototype);
        Services.TabletFullScreenChartContext.UnselectItemsFor(SymbolContext.Value);
    }

    /// <summary>
    /// Removes exactly the handlers the constructor added; a missed one would keep the services and
    /// contexts holding this tab.
    /// </summary>
    public override void Dispose()
    {
        Services.TradingCommandService.CommandExecuted -= OnCommandExecuted;
        EntryPriceContext.ValueChanged -= RaisePlaceOrderCanExecuteChanged;
        SizeContext.ValueChanged -= RaisePlaceOrderCanExecuteChanged;
        _orderExpiryContext.IsEnabledChanged -= RaisePlaceOrderCanExecuteChanged;
        _orderExpiryContext.ExpiryDateTimeChanged -= RaisePlaceOrderCanExecuteChanged;
        _stopLimitRangeContext.ValueChanged -= RaisePlaceOrderCanExecuteChanged;
        _orderExpiryContext.IsEnabledChanged -= OnExpiryChanged;
        _orderExpiryContext.ExpiryDateTimeChanged -= OnExpiryChanged;
        _stopLimitRangeContext.ValueChanged -= OnStopLimitRangeChanged;

        // The prototype is on the chart only between OnActivated and OnDeactivated, so it is
        // removed here only if the tab is still active.
        if (IsActivated)
        {
            RemoveOrderPrototype();
        }

        (_orderPrototype as IDisposable)?.Dispose();
        PlaceOrderButtonDescriptionViewModel.Dispose();
        EntryPriceViewModel.Dispose();
        _canExecuteCalculator.Dispose();
        base.Dispose();
        // The entry price source is released only after base.Dispose() has run.
        _entryPriceValueSource.Dispose();
    }
}
