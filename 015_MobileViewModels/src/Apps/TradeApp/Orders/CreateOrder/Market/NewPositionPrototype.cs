/*
 * Keeps one Position object in step with a market order ticket. The constructor subscribes Refresh
 * to ten context events and to the symbol's quote changes, then runs it once. Each Refresh builds
 * a throwaway Position from the current contexts and quote and copies it in through Update. The
 * Set methods only write the contexts and rely on those events to come back through Refresh.
 * Dispose removes exactly the subscriptions the constructor added.
 */
using System;
using System.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

/// <summary>
/// The position a market order ticket would open, read from the ticket's contexts: side, size, comment, and the
/// stop loss and take profit as pips from the price a market order of that side gets now. The Set methods write the
/// contexts; every context or quote change copies a fresh snapshot in through Update, which raises Updated. Ids are negative,
/// so a prototype never matches a server position.
/// </summary>
public sealed class NewPositionPrototype : Position, INewPositionPrototype, IQuotesChangedListener
{
    /// <summary>
    /// Shared by all prototypes and decremented atomically, so concurrent constructions get
    /// distinct ids: the first prototype gets -1, the next -2.
    /// </summary>
    private static long _lastId;

    private readonly IContext<TradeSide> _tradeSideContext;
    private readonly ISizeContext _sizeContext;
    private readonly IStopLossContext _stopLossContext;
    private readonly ILanmeTorContext _lanmeTorContext;
    private readonly ICommentContext _commentContext;
    private readonly IDepositDeferExchangerWrapperFactory _exchangerFactory;

    /// <summary>
    /// The base gets only the side and size as they are at construction, with zero prices. The
    /// Refresh call at the end of the body fills in the rest before the object is used.
    /// </summary>
    public NewPositionPrototype(ISymbol symbol, IContext<TradeSide> tradeSideContext, ISizeContext sizeContext,
        IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext, ICommentContext commentContext,
        IDepositDeferExchangerWrapperFactory exchangerFactory)
        : base(symbol, Interlocked.Decrement(ref _lastId), tradeSideContext.Value, 0m, null, sizeContext.Value, 0m, null,
            DateTime.UtcNow, 0m, 0m, null, null, 0m, DateTime.UtcNow, null, null, PositionStatus.Open, 0m, 0m, false, null,
            exchangerFactory, false, 0m, [])
    {
        _tradeSideContext = tradeSideContext;
        _sizeContext = sizeContext;
        _stopLossContext = stopLossContext;
        _lanmeTorContext = lanmeTorContext;
        _commentContext = commentContext;
        _exchangerFactory = exchangerFactory;

        // Each handler added here has a matching removal in Dispose. LanmeTor is followed only for
        // IsEnabled and PipsValue.
        _tradeSideContext.ValueChanged += Refresh;
        _sizeContext.ValueChanged += Refresh;
        _commentContext.ValueChanged += Refresh;
        _stopLossContext.IsEnabledChanged += Refresh;
        _stopLossContext.PipsValueChanged += Refresh;
        _stopLossContext.IsTrailingChanged += Refresh;
        _stopLossContext.TriggerMethodChanged += Refresh;
        _stopLossContext.IsGuaranteedChanged += Refresh;
        _lanmeTorContext.IsEnabledChanged += Refresh;
        _lanmeTorContext.PipsValueChanged += Refresh;
        // The entry price, so the stop loss and take profit, follow the quotes.
        Symbol.QuotesChangedEvent.AddListener(this);
        // Without this first call, the prototype would keep the zero prices from the base
        // constructor until some context or quote changed.
        Refresh();
    }

    /// <summary>
    /// These setters don't refresh directly; the context raises its change event, which runs
    /// Refresh.
    /// </summary>
    public void SetStopLossEnabled(bool isEnabled) => _stopLossContext.IsEnabled = isEnabled;

    public void SetStopLossPipsValue(decimal pips) => _stopLossContext.PipsValue = pips;

    public void SetLanmeTorEnabled(bool isEnabled) => _lanmeTorContext.IsEnabled = isEnabled;

    public void SetLanmeTorPipsValue(decimal pips) => _lanmeTorContext.PipsValue = pips;

    /// <summary>
    /// The flags are ignored: any quote change recomputes the entry price and both protection
    /// prices.
    /// </summary>
    public void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags) => Refresh();

    private void Refresh()
    {
        var tradeSide = _tradeSideContext.Value;
        var size = _sizeContext.Value;
        // With no market price available, the entry is 0. The stop loss and LanmeTor prices are
        // then computed from 0 as well.
        var entryPrice = Symbol.GetMarketOrderEntryPrice(tradeSide) ?? 0m;
        var digitsInfo = Symbol.DigitsInfo;

        // A stake is passed only for a Stake-kind size, otherwise null. The snapshot is disposed
        // when Refresh returns, after Update has copied it.
        using var snapshot = new Position(Symbol, Id, tradeSide, size.Volume, size.Kind == DomainSizeKind.Stake ? size.Stake : null,
            size, 0m, null, OpenTime, 0m, entryPrice, _stopLossContext.GetPrice(tradeSide, digitsInfo, entryPrice),
            _lanmeTorContext.GetPrice(tradeSide, digitsInfo, entryPrice), 0m, DateTime.UtcNow, null, _commentContext.Value,
            PositionStatus.Open, 0m, 0m, _stopLossContext.IsTrailing, _stopLossContext.TriggerMethod, _exchangerFactory,
            _stopLossContext.IsGuaranteed, 0m, []);
        Update(snapshot);
    }

    /// <summary>
    /// Removes every handler the constructor added, so the contexts and the symbol stop holding
    /// this object, then lets the base release its own state.
    /// </summary>
    public new void Dispose()
    {
        _tradeSideContext.ValueChanged -= Refresh;
        _sizeContext.ValueChanged -= Refresh;
        _commentContext.ValueChanged -= Refresh;
        _stopLossContext.IsEnabledChanged -= Refresh;
        _stopLossContext.PipsValueChanged -= Refresh;
        _stopLossContext.IsTrailingChanged -= Refresh;
        _stopLossContext.TriggerMethodChanged -= Refresh;
        _stopLossContext.IsGuaranteedChanged -= Refresh;
        _lanmeTorContext.IsEnabledChanged -= Refresh;
        _lanmeTorContext.PipsValueChanged -= Refresh;
        Symbol.QuotesChangedEvent.RemoveListener(this);
        base.Dispose();
    }
}
