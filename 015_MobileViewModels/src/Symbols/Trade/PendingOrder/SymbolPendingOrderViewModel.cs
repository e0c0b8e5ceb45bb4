/*
 * Every value this ticket sends lives in contexts the caller owns; the class only builds helpers
 * around them. Call order matters: Activate sets the order type, fills an empty entry price and
 * registers a chart prototype in the highlighted items repository, and Deactivate or Dispose
 * unregisters it. PlaceOrderCommand can run only while the ticket is active and the can-execute
 * calculator, built on the same contexts and status source, agrees. PlaceOrder then builds a
 * command for the chosen type, hands it to the trading command service and stores the size as the
 * symbol's default.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Orders.Factories;
using Mobile.ViewModels.Symbols.Status;

namespace Mobile.ViewModels.Symbols.Trade.PendingOrder;

/// <summary>
/// Pending order ticket of a chart sheet. All values live in the contexts the sheet passes in.
/// While active, the order being prepared is drawn on the chart and highlighted; the place command
/// sends a limit, stop or stop-limit order built from the contexts and keeps its size as the
/// symbol's default.
/// </summary>
public sealed class SymbolPendingOrderViewModel : ViewModel, ISymbolPendingOrderViewModel
{
    /// <summary>
    /// Built in the constructor from the same contexts and status source, so its answer follows
    /// every edit to them. It is owned here and disposed in Dispose.
    /// </summary>
    private readonly ICanExecutePendingOrderCalculator _canExecuteCalculator;
    private readonly ICommentContext _commentContext;
    private readonly IEntryPriceViewModelDefaultPriceService _defaultPriceService;
    private readonly IEntryPriceContext _entryPriceContext;
    private readonly IHighlightedChartPriceScrollableItemsRepository _highlightedItemsRepository;
    private readonly ILanmeTorContext _lanmeTorContext;
    private readonly IOrderCommandFactory _orderCommandFactory;
    private readonly IOrderExpiryContext _orderExpiryContext;
    private readonly IOrderPrototypeFactory _orderPrototypeFactory;
    private readonly ISizeContext _sizeContext;
    private readonly IStopLimitRangeContext _stopLimitRangeContext;
    private readonly IStopLossContext _stopLossContext;
    private readonly ISymbolContext _symbolContext;
    private readonly ISymbolDefaultSizeService _symbolDefaultSizeService;
    /// <summary>
    /// Created per symbol context by the injected function and owned here. It is passed to the
    /// calculator and disposed in Dispose.
    /// </summary>
    private readonly ISymbolStatusValueSource _symbolStatusValueSource;
    private readonly ITradingCommandService _tradingCommandService;
    private readonly IContext<TradeSide> _tradeSideContext;
    /// <summary>
    /// Set only between Activate and the next Activate, Deactivate or Dispose. While set, it is
    /// also in the highlighted items repository, and RemoveOrderPrototype keeps the two in step.
    /// </summary>
    private IOrderPrototype? _orderPrototype;

    public SymbolPendingOrderViewModel(IThreadSafeChartContext threadSafeChartContext,
                                       ISymbolContext symbolContext,
                                       IContext<TradeSide> tradeSideContext,
                                       IOrderExpiryContext orderExpiryContext,
                                       ISizeContext sizeContext,
                                       IEntryPriceContext entryPriceContext,
                                       ICommentContext commentContext,
                                       IStopLimitRangeContext stopLimitRangeContext,
                                       IStopLossContext stopLossContext,
                                       ILanmeTorContext lanmeTorContext,
                                       ISizeViewModelFactory sizeViewModelFactory,
                                       IMobileRelayCommandFactory mobileRelayCommandFactory,
                                       IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
                                       ICanExecutePendingOrderCalculatorFactory canExecutePendingOrderCalculatorFactory,
                                       IOrderCommandFactory orderCommandFactory,
                                       ITradingCommandService tradingCommandService,
                                       IServerCommunicator serverCommunicator,
                                       Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
                                       IOrderPrototypeFactory orderPrototypeFactory,
                                       IHighlightedChartPriceScrollableItemsRepository highlightedChartPriceScrollableItemsRepository,
                                       ISymbolDefaultSizeService symbolDefaultSizeService,
                                       IEntryPriceViewModelDefaultPriceService defaultPriceService)
    {
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;
        _orderExpiryContext = orderExpiryContext;
        _sizeContext = sizeContext;
        _entryPriceContext = entryPriceContext;
        _commentContext = commentContext;
        _stopLimitRangeContext = stopLimitRangeContext;
        _stopLossContext = stopLossContext;
        _lanmeTorContext = lanmeTorContext;
        _orderCommandFactory = orderCommandFactory;
        _tradingCommandService = tradingCommandService;
        _orderPrototypeFactory = orderPrototypeFactory;
        _highlightedItemsRepository = highlightedChartPriceScrollableItemsRepository;
        _symbolDefaultSizeService = symbolDefaultSizeService;
        _defaultPriceService = defaultPriceService;

        _symbolStatusValueSource = symbolStatusValueSourceFactory(symbolContext);
        // The calculator is built once; its order type is set on each Activate, not here.
        _canExecuteCalculator = canExecutePendingOrderCalculatorFactory.Create(symbolContext, tradeSideContext, sizeContext, entryPriceContext, stopLossContext,
                                                                               lanmeTorContext, orderExpiryContext, stopLimitRangeContext, _symbolStatusValueSource);
        SizeViewModel = sizeViewModelFactory.Create(sizeContext, symbolContext);
        // CanPlaceOrder serves both as the command's can-execute and as the guard inside
        // PlaceOrder.
        PlaceOrderCommand = mobileRelayCommandFactory.Create(PlaceOrder, CanPlaceOrder);
    }

    public bool IsActive { get; private set; }

    public PendingOrderType PendingOrderType { get; private set; }

    public ISizeViewModel SizeViewModel { get; }

    public IMobileCommand PlaceOrderCommand { get; }

    public void Activate(PendingOrderType pendingOrderType)
    {
        // Removing first lets Activate be called again to switch type, for example from Limit to
        // Stop, without leaving the Limit prototype highlighted on the chart.
        RemoveOrderPrototype();
        PendingOrderType = pendingOrderType;
        // Set before RaiseCanExecuteChanged below, so the command's state is computed for the new
        // type.
        _canExecuteCalculator.PendingOrderType = pendingOrderType;

        // An order without a price starts at the price a market order would get now.
        if (_entryPriceContext.Value.Value is null &&
            _defaultPriceService.GetDefaultPrice(_symbolContext.Value, _tradeSideContext.Value) is { } defaultPrice)
        {
            // Only an empty price is filled; a price already in the shared context, such as one
            // from an earlier activation, is kept. If the service returns null, the price stays
            // empty and PlaceOrder will not send.
            _entryPriceContext.Value = new EntryPrice(defaultPrice);
        }

        // Created after the price is filled, so the prototype starts from that price. It is given
        // the context objects themselves.
        _orderPrototype = _orderPrototypeFactory.Create(pendingOrderType, _symbolContext, _tradeSideContext, _sizeContext,
                                                        _entryPriceContext, _stopLossContext, _lanmeTorContext);
        _highlightedItemsRepository.Add(_orderPrototype);
        IsActive = true;
        // Raises change for every property, which covers IsActive and PendingOrderType together.
        RaiseAllPropertiesChanged();
        PlaceOrderCommand.RaiseCanExecuteChanged();
    }

    public void Deactivate()
    {
        // The contexts are not reset, so the next Activate starts from the values left in them.
        RemoveOrderPrototype();
        IsActive = false;
        RaisePropertyChanged(nameof(IsActive));
        PlaceOrderCommand.RaiseCanExecuteChanged();
    }

    private bool CanPlaceOrder() => IsActive && _canExecuteCalculator.CanPlaceOrder();

    private void PlaceOrder()
    {
        var symbol = _symbolContext.Value;
        // Checked again because the contexts can change between the last can-execute update and
        // the tap. A missing symbol or an empty entry price ends the call without sending
        // anything.
        if (!CanPlaceOrder() || symbol is null || _entryPriceContext.Value.Value is not { } entryPrice)
            return;

        // The entry price becomes a quote with the symbol's digits info.
        var price = new Quote(symbol.DigitsInfo, entryPrice);
        var size = _sizeContext.Value;
        var tradeSide = _tradeSideContext.Value;
        var expiration = _orderExpiryContext.UtcExpiryDateTime;
        var comment = _commentContext.Value;
        var stopLoss = _stopLossContext.CreateProtection();
        var lanmeTor = _lanmeTorContext.CreateProtection();
        const string methodName = MethodNames.ChartQuickTradingPending;

        // Limit and Stop are matched explicitly, and any other type falls to stop-limit, the only
        // branch that adds the stop-limit range. The Limit branch passes no trigger method.
        ITradeCommand command = PendingOrderType switch
        {
            PendingOrderType.Limit => _orderCommandFactory.CreateLimitPendingOrderCommand(methodName, symbol, size, price, tradeSide, expiration, comment, stopLoss, lanmeTor),
            PendingOrderType.Stop => _orderCommandFactory.CreateStopPendingOrderCommand(methodName, symbol, size, price, _entryPriceContext.OrderTriggerMethod, tradeSide,
                                                                                        expiration, comment, stopLoss, lanmeTor),
            _ => _orderCommandFactory.CreateStopLimitPendingOrderCommand(methodName, symbol, size, price, _entryPriceContext.OrderTriggerMethod, tradeSide,
                                                                         expiration, comment, stopLoss, lanmeTor, _stopLimitRangeContext.Value)
        };

        // The call's result is not used here; the service reports the outcome through its
        // notification.
        _tradingCommandService.ExecuteCommandWithNotification(command);
        // The size becomes the symbol's default for the size context's group right after the
        // command is handed on.
        _symbolDefaultSizeService.SetDefaultSize(symbol, _sizeContext.Group, size);
    }

    /// <summary>
    /// Does nothing when no prototype is set, so Activate, Deactivate and Dispose can all call it
    /// in any order.
    /// </summary>
    private void RemoveOrderPrototype()
    {
        if (_orderPrototype is null)
            return;

        _highlightedItemsRepository.Remove(_orderPrototype);
        (_orderPrototype as IDisposable)?.Dispose();
        _orderPrototype = null;
    }

    public override void Dispose()
    {
        // Only what this instance created is released; the contexts and injected services belong
        // to the caller.
        RemoveOrderPrototype();
        PlaceOrderCommand.Dispose();
        SizeViewModel.Dispose();
        _canExecuteCalculator.Dispose();
        _symbolStatusValueSource.Dispose();
        base.Dispose();
    }
}
