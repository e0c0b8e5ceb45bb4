/*
 * Page view model that edits a pending order's entry price, stop loss and LanmeTor.
 * InitializeAsync looks the order up by id and closes the page if it is gone. Otherwise it copies
 * the order's prices into the backing fields, hands the order to the validator and starts
 * listening for fills and cancellations. Modify refreshes validation, builds a modify command from
 * the typed prices and the order's other settings, runs it through the trading command service and
 * closes the page. A full fill or a cancellation of the same order closes the page on the main
 * thread. Dispose undoes every subscription and disposes the validator and both commands.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Orders;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Modify;

/// <summary>
/// Modify screen of a pending order: its entry price, stop loss and take profit start from the
/// order, and the modify command resends the order with them (size, expiry, trigger method and
/// slippage are kept). The order can also be cancelled from here.
/// </summary>
[Export(InstanceKind.Transient, typeof(ModifyPendingOrderViewModel))]
public sealed class ModifyPendingOrderViewModel : PageViewModel<ModifyPendingOrderViewModelParameters>
{
    private readonly Func<IOrder, ICancelPendingOrderCommand> _cancelCommandFactory;
    private readonly INavigationService _navigationService;
    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;
    private readonly ILanmeTorProtectionFactory _lanmeTorProtectionFactory;
    private readonly IOrderRepository _orderRepository;
    private readonly ITradeCommandFactory _tradeCommandFactory;
    private readonly ITradingCommandService _tradingCommandService;
    /// <summary>
    /// Transient and owned by this page: it gets the order through SetOrder during initialization
    /// and is disposed in Dispose.
    /// </summary>
    private readonly ModifyPendingOrderViewModelValidator _validator;
    private decimal _entryPrice;
    /// <summary>
    /// Remembered so that Dispose reports a closed screen to the full screen chart service only
    /// when it had reported the screen as opened.
    /// </summary>
    private bool _isOpenedFromFullScreenChart;
    private decimal? _lanmeTor;
    private decimal? _stopLoss;

    public ModifyPendingOrderViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                       IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                       IValidationAdapterFactory validationAdapterFactory,
                                       INavigationService navigationService,
                                       IOrderRepository orderRepository,
                                       ILanmeTorProtectionFactory lanmeTorProtectionFactory,
                                       ITradeCommandFactory tradeCommandFactory,
                                       ITradingCommandService tradingCommandService,
                                       Func<IOrder, ICancelPendingOrderCommand> cancelCommandFactory,
                                       IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService,
                                       IMobileRelayCommandFactory mobileRelayCommandFactory,
                                       ModifyPendingOrderViewModelValidator validator)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validator, validationAdapterFactory, ValidationMode.OnPropertyChanged)
    {
        _validator = validator;
        _navigationService = navigationService;
        _orderRepository = orderRepository;
        _lanmeTorProtectionFactory = lanmeTorProtectionFactory;
        _tradeCommandFactory = tradeCommandFactory;
        _tradingCommandService = tradingCommandService;
        _cancelCommandFactory = cancelCommandFactory;
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        ModifyCommand = mobileRelayCommandFactory.Create(Modify, CanModify);
        // The modify button's enabled state follows the validation errors; EntryPrice also
        // refreshes it directly when it changes.
        ErrorsChanged += ModifyCommand.RaiseCanExecuteChanged;
    }

    public override string AnalyticScreenId => AnalyticScreen.ModifyPendingOrder;

    public override string Title => MobileStrings.ModifyPendingOrder;

    /// <summary>
    /// Null until InitializeAsync finds the order; CanModify, Modify and the validator rules all
    /// treat null as nothing to modify.
    /// </summary>
    public IOrder? Order { get; private set; }

    public decimal EntryPrice
    {
        get => _entryPrice;
        set
        {
            // SetProperty returns true only for a new value, so retyping the same price does not
            // refresh the command.
            if (SetProperty(ref _entryPrice, value))
                ModifyCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Null removes the stop loss.
    /// </summary>
    public decimal? StopLoss
    {
        get => _stopLoss;
        set => SetProperty(ref _stopLoss, value);
    }

    /// <summary>
    /// Null removes the take profit.
    /// </summary>
    public decimal? LanmeTor
    {
        get => _lanmeTor;
        set => SetProperty(ref _lanmeTor, value);
    }

    public IMobileCommand ModifyCommand { get; }

    public ICancelPendingOrderCommand? CancelCommand { get; private set; }

    protected override async Task InitializeAsync(ModifyPendingOrderViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);

        // A null parameters object or an id no longer in the repository closes the page and
        // returns before any subscription is made. Dispose's later unsubscribes from handlers that
        // were never added then do nothing.
        var order = parameters == null ? null : _orderRepository.Orders.FirstOrDefault(o => o.Id == parameters.OrderId);
        if (order == null)
        {
            _navigationService.TryDisposeAndClose(this);
            return;
        }

        // Only reached when an order was found, so parameters is known not to be null here.
        if (parameters.IsOpenedFromFullScreenChart)
        {
            _isOpenedFromFullScreenChart = true;
            _openedFromFullScreenChartScreensService.NotifyScreenOpened(this);
        }

        Order = order;
        // The backing fields are set directly, so no change notification fires per field;
        // RaiseAllPropertiesChanged below publishes them together once the validator has the
        // order.
        _entryPrice = order.EntryPrice;
        _stopLoss = order.StopLoss;
        _lanmeTor = order.LanmeTor;
        CancelCommand = _cancelCommandFactory(order);
        // Must come before the properties are raised: until SetOrder runs, the validator's entry
        // price validator is null and the entry price rule yields no error.
        _validator.SetOrder(order);
        _orderRepository.OrderFilled += OnOrderFilled;
        _orderRepository.OrderCancelled += OnOrderCancelled;

        RaiseAllPropertiesChanged();
        ModifyCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Disabled until an order was found and while any rule reports an error.
    /// </summary>
    private bool CanModify() => Order != null && !HasErrors;

    private void Modify()
    {
        // A change's validation is posted to run later: the errors are refreshed before they are read.
        RefreshErrors();
        var order = Order;
        // Rechecked after the refresh, because CanModify may have been evaluated on stale errors.
        if (order == null || HasErrors)
            return;

        // The prices are sent as they were typed: a distance from the order's old entry price would
        // move them with the new one.
        var stopLoss = AbsoluteStopLoss.TryCreate(StopLoss, order.StopLossTriggerMethod ?? default, order.IsStopLossTrailing, order.IsGuaranteedStopLoss);
        var lanmeTor = _lanmeTorProtectionFactory.CreateFromAbsoluteLanmeTor(LanmeTor);
        var command = _tradeCommandFactory.ModifyOrderCommand(order, EntryPrice, order.SubmittedSize, order.ExpireDate, order.StopTriggerMethod, stopLoss, lanmeTor, order.SlippageInPips);
        _tradingCommandService.ExecuteCommandWithNotification(command);
        // The page closes straight after the call and does not wait for any result from the
        // command.
        _navigationService.TryDisposeAndClose(this);
    }

    private void OnOrderFilled(OrderFilledEventArgs args)
    {
        // A partial fill keeps the page open; only a complete fill closes it.
        if (!args.IsPartial)
            CloseIfThisOrder(args.Order);
    }

    private void OnOrderCancelled(OrderCancelledEventArgs args) => CloseIfThisOrder(args.Order);

    /// <summary>
    /// A filled or cancelled order can no longer be modified, so its screen closes.
    /// </summary>
    private void CloseIfThisOrder(IOrder order)
    {
        if (Order != null && order?.Id == Order.Id)
            MainThreadDispatcher.RunAsyncOnMainThread(() => _navigationService.TryDisposeAndClose(this));
    }

    public override void Dispose()
    {
        // Unhooked first so that disposing the validator cannot refresh a command that is about to
        // be disposed.
        ErrorsChanged -= ModifyCommand.RaiseCanExecuteChanged;
        _validator.Dispose();
        _orderRepository.OrderFilled -= OnOrderFilled;
        _orderRepository.OrderCancelled -= OnOrderCancelled;
        if (_isOpenedFromFullScreenChart)
            _openedFromFullScreenChartScreensService.NotifyScreenClosed(this);
        ModifyCommand.Dispose();
        CancelCommand?.Dispose();
        base.Dispose();
    }
}
