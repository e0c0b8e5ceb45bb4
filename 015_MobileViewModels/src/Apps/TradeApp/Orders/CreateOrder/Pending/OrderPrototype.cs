/*
 * Presents the order a ticket would place by reading every value live from the shared contexts
 * rather than copying it. The constructor subscribes to the contexts' change events. Any edit to
 * an order field stamps UtcLastUpdateTime, recomputes Distance and then raises Updated, while
 * quote ticks only recompute Distance. The Set methods and UpdateFrom write into the same
 * contexts, so their edits come back through that same event path. Dispose has to run to detach
 * the handlers.
 */
using System;
using System.Threading;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Legacy;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

/// <summary>
/// The pending order a ticket would place, read from the ticket's contexts: the symbol, side, size, entry price and
/// trigger method, and the stop loss and take profit as pips from the entry price. The Set methods write the
/// contexts, so the ticket and the chart show one value. Ids are negative, so a draft never matches a server order.
/// </summary>
public sealed class OrderPrototype : IOrderPrototype, IDisposable
{
    /// <summary>
    /// Shared by all instances and only changed atomically, so the first prototype gets -1 and the
    /// next -2, and two threads creating prototypes at once never get the same id.
    /// </summary>
    private static long _lastId;

    private readonly PendingOrderType _pendingOrderType;
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;
    private readonly ISizeContext _sizeContext;
    private readonly IEntryPriceContext _entryPriceContext;
    private readonly IStopLossContext _stopLossContext;
    private readonly ILanmeTorContext _lanmeTorContext;
    private readonly IPipsCalculationService _pipsCalculationService;

    public OrderPrototype(PendingOrderType pendingOrderType, ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext,
                          ISizeContext sizeContext, IEntryPriceContext entryPriceContext, IStopLossContext stopLossContext,
                          ILanmeTorContext lanmeTorContext, IPipsCalculationService pipsCalculationService)
    {
        _pendingOrderType = pendingOrderType;
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;
        _sizeContext = sizeContext;
        _entryPriceContext = entryPriceContext;
        _stopLossContext = stopLossContext;
        _lanmeTorContext = lanmeTorContext;
        _pipsCalculationService = pipsCalculationService;
        Id = Interlocked.Decrement(ref _lastId);
        // OpenTime and UtcLastUpdateTime start equal; afterwards only OnChanged moves the update
        // time.
        OpenTime = DateTime.UtcNow;
        UtcLastUpdateTime = OpenTime;

        // Every input that changes what the order is goes to OnChanged. Dispose undoes exactly
        // this list, so adding an event here means adding its removal there.
        _symbolContext.ValueChanged += OnChanged;
        _tradeSideContext.ValueChanged += OnChanged;
        _sizeContext.ValueChanged += OnChanged;
        _entryPriceContext.ValueChanged += OnChanged;
        _stopLossContext.IsEnabledChanged += OnChanged;
        _stopLossContext.PipsValueChanged += OnChanged;
        _stopLossContext.IsGuaranteedChanged += OnChanged;
        _stopLossContext.IsTrailingChanged += OnChanged;
        _stopLossContext.TriggerMethodChanged += OnChanged;
        _lanmeTorContext.IsEnabledChanged += OnChanged;
        _lanmeTorContext.PipsValueChanged += OnChanged;
        // Quotes only move the market price, so they go straight to RecalculateValues without
        // touching the update time or raising Updated.
        _symbolContext.QuotesChanged += OnQuotesChanged;
        // Runs after the subscriptions, so Distance already holds a value before the first event
        // arrives.
        RecalculateValues();
    }

    public long Id { get; }

    public bool ShowCloseButton => true;

    public ISymbol Symbol => _symbolContext.Value;

    public string SymbolName => Symbol?.Name;

    public TradeSide TradeSide => _tradeSideContext.Value;

    public OrderType OrderType => _pendingOrderType.ToOrderType();

    public TradeCommand TradeCommand => TradeSide.ToTradeCommand(_pendingOrderType);

    /// <summary>
    /// Any command not listed falls to the last string.
    /// </summary>
    public string TypeString => TradeCommand switch
    {
        TradeCommand.BuyLimit => LocalizedStrings.MobileStrings.BuyLimit,
        TradeCommand.SellLimit => LocalizedStrings.MobileStrings.SellLimit,
        TradeCommand.BuyStop => LocalizedStrings.MobileStrings.BuyStop,
        TradeCommand.SellStop => LocalizedStrings.MobileStrings.SellStop,
        TradeCommand.BuyStopLimit => LocalizedStrings.MobileStrings.TradeWatch_TradeCommandBuyStopLimit,
        TradeCommand.SellStopLimit => LocalizedStrings.MobileStrings.TradeWatch_TradeCommandSellStopLimit,
        TradeCommand.BuyMarketOnOpen => LocalizedStrings.MobileStrings.BuyMarketOnOpen,
        _ => LocalizedStrings.MobileStrings.SellMarketOnOpen
    };

    /// <summary>
    /// A context with no price reads as 0 here, so StopLoss and LanmeTor below are then priced from
    /// 0. RecalculateValues checks the raw nullable value instead and leaves Distance null in that
    /// case.
    /// </summary>
    public decimal EntryPrice => _entryPriceContext.Value.Value ?? 0m;

    public OrderTriggerMethod? StopTriggerMethod => _entryPriceContext.OrderTriggerMethod;

    public Size SubmittedSize => _sizeContext.Value;

    /// <summary>
    /// A draft is never partly filled, so the current size is the whole requested size and
    /// ExecutedSize stays null.
    /// </summary>
    public Size CurrentSize => SubmittedSize;

    public Size ExecutedSize => null;

    public decimal? ExecutionPrice => null;

    /// <summary>
    /// A disabled stop loss reads as null even when the context still holds a pips value.
    /// </summary>
    public decimal? StopLossInPips => _stopLossContext.IsEnabled ? _stopLossContext.PipsValue : null;

    public decimal? LanmeTorInPips => _lanmeTorContext.IsEnabled ? _lanmeTorContext.PipsValue : null;

    /// <summary>
    /// Null until a symbol is chosen; otherwise the context turns its pips into a price from the
    /// side, the symbol's digits and EntryPrice.
    /// </summary>
    public decimal? StopLoss => Symbol is null ? null : _stopLossContext.GetPrice(TradeSide, Symbol.DigitsInfo, EntryPrice);

    public decimal? LanmeTor => Symbol is null ? null : _lanmeTorContext.GetPrice(TradeSide, Symbol.DigitsInfo, EntryPrice);

    /// <summary>
    /// Pips whenever at least one protection is on, for example stop loss on and LanmeTor off; null
    /// only when both are off.
    /// </summary>
    public ProtectionMode? ProtectionPriceMode => StopLossInPips.HasValue || LanmeTorInPips.HasValue ? ProtectionMode.Pips : null;

    public bool IsStopLossTrailing => _stopLossContext.IsTrailing;

    public OrderTriggerMethod? StopLossTriggerMethod => _stopLossContext.TriggerMethod;

    public bool IsGuaranteedStopLoss => _stopLossContext.IsGuaranteed;

    /// <summary>
    /// Set only by RecalculateValues; null when the chosen side has no quote or there is no entry
    /// price.
    /// </summary>
    public decimal? Distance { get; private set; }

    public string Comment => null;

    public string Label => null;

    public decimal? SlippageInPips => null;

    public bool IsPending => true;

    public OrderStatus Status => OrderStatus.Created;

    public DateTime OpenTime { get; }

    public DateTime? CloseTime => null;

    public DateTime UtcLastUpdateTime { get; private set; }

    public OrderTimeInForce TimeInForce => OrderTimeInForce.GTC;

    public DateTime? ExpireDate => null;

    public long? PositionId => null;

    public bool IsClosingOrder => false;

    /// <summary>
    /// Recalculated means Distance changed. Updated means an order field changed, and it is raised
    /// after the recalculation that the change caused.
    /// </summary>
    public event Action Recalculated;

    public event Action Updated;

    public void SetEntryPrice(EntryPrice entryPrice) => _entryPriceContext.Value = entryPrice;

    public void SetStopLossEnabled(bool isEnabled) => _stopLossContext.IsEnabled = isEnabled;

    public void SetStopLossPipsValue(decimal pips) => _stopLossContext.PipsValue = pips;

    public void SetLanmeTorEnabled(bool isEnabled) => _lanmeTorContext.IsEnabled = isEnabled;

    public void SetLanmeTorPipsValue(decimal pips) => _lanmeTorContext.PipsValue = pips;

    /// <summary>
    /// Takes the other order's entry price and protection distances into the ticket.
    /// </summary>
    public void UpdateFrom(IOrder other)
    {
        // Every write that a context reports as a change runs OnChanged, so one call can raise
        // Updated several times. The price goes first, so the protection writes that follow
        // already see the new entry.
        SetEntryPrice(new EntryPrice(other.EntryPrice));
        // The flag mirrors whether the other order has the protection. Pips are written only when
        // present, so a side that is switched off keeps whatever pips the context held.
        SetStopLossEnabled(other.StopLossInPips.HasValue);
        if (other.StopLossInPips is { } stopLossPips)
            SetStopLossPipsValue(stopLossPips);
        SetLanmeTorEnabled(other.LanmeTorInPips.HasValue);
        if (other.LanmeTorInPips is { } lanmeTorPips)
            SetLanmeTorPipsValue(lanmeTorPips);
    }

    /// <summary>
    /// The distance in pips from the market to the entry price: a buy is measured against Ask and a sell against Bid,
    /// Opposite triggers swap the sides. Recalculated is raised when it changes.
    /// </summary>
    public void RecalculateValues()
    {
        var symbol = Symbol;
        // With no symbol or a disabled one, Distance keeps its previous value and nothing is
        // raised.
        if (symbol is null || !symbol.IsEnabled)
            return;

        var opposite = StopTriggerMethod is OrderTriggerMethod.Opposite or OrderTriggerMethod.DoubleOpposite;
        // Buy with an Opposite trigger gives true != true, which is false, so Bid is used. Sell
        // with Opposite gives false != true, so Ask is used.
        var spot = (TradeSide == TradeSide.Buy) != opposite ? symbol.Ask : symbol.Bid;
        decimal? distance = spot is { } quote && _entryPriceContext.Value.Value.HasValue
            ? _pipsCalculationService.CalculateAbsoluteDistanceInPips(quote.Value, EntryPrice, symbol.DigitsInfo.PipSize)
            : null;
        // Equal values, null to null included, return silently, so ticks that do not move the
        // distance raise nothing.
        if (distance == Distance)
            return;

        Distance = distance;
        Recalculated.Raise();
    }

    private void OnChanged()
    {
        // Stamped before recomputing, so listeners of both events see the new time.
        UtcLastUpdateTime = DateTime.UtcNow;
        RecalculateValues();
        // Raised last, when Distance is already current.
        Updated.Raise();
    }

    private void OnQuotesChanged(QuoteType quoteType) => RecalculateValues();

    public void Dispose()
    {
        // Mirrors the constructor's subscriptions one for one. Until this runs, the contexts keep
        // the prototype reachable and keep calling it.
        _symbolContext.ValueChanged -= OnChanged;
        _tradeSideContext.ValueChanged -= OnChanged;
        _sizeContext.ValueChanged -= OnChanged;
        _entryPriceContext.ValueChanged -= OnChanged;
        _stopLossContext.IsEnabledChanged -= OnChanged;
        _stopLossContext.PipsValueChanged -= OnChanged;
        _stopLossContext.IsGuaranteedChanged -= OnChanged;
        _stopLossContext.IsTrailingChanged -= OnChanged;
        _stopLossContext.TriggerMethodChanged -= OnChanged;
        _lanmeTorContext.IsEnabledChanged -= OnChanged;
        _lanmeTorContext.PipsValueChanged -= OnChanged;
        _symbolContext.QuotesChanged -= OnQuotesChanged;
    }
}
