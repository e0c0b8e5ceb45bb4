/*
 * Tells whether a pending order's entry price is acceptable against the symbol's current bid and
 * ask. It recomputes whenever quotes change or the entry price source is invalidated. The price
 * checked is the source's dirty value if one is set, otherwise the order's stored entry price.
 */
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Legacy;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public class OrderIsValidValueSource : ValueSourcePerDependency<bool>, IOrderIsValidValueSource
{
    private readonly IEntryPriceValidatableValueSource _entryPriceValidatableValueSource;
    private readonly IOrder _order;
    private readonly ISymbol _symbolModel;

    public OrderIsValidValueSource(IOrder order, IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
    {
        _order = order;
        _symbolModel = order.Symbol;
        _entryPriceValidatableValueSource = entryPriceValidatableValueSource;
        _symbolModel.QuotesChanged += OnQuotesChanged;
        _entryPriceValidatableValueSource.Invalidated += OnEntryPriceValidatableChanged;
    }

    private void OnQuotesChanged(QuoteType obj)
    {
        Invalidate();
    }

    private void OnEntryPriceValidatableChanged()
    {
        Invalidate();
    }

    protected override bool CalculateValue()
    {
        // The order type becomes a pending order type, and combined with the side it gives the
        // trade command whose spot rule is checked.
        var tradeCommand = _order.TradeSide.ToTradeCommand(_order.OrderType.ToPendingOrderType());

        var entryPriceValue = _entryPriceValidatableValueSource.Value.HasValue
            ? (decimal)_entryPriceValidatableValueSource.Value.Value
            : _order.EntryPrice;

        return TradeOperationHelper.IsEntryPriceValidForSpot(tradeCommand, _symbolModel.Bid, _symbolModel.Ask,
            entryPriceValue);
    }

    /// <summary>
    /// Both constructor subscriptions are removed before the base is disposed.
    /// </summary>
    public override void Dispose()
    {
        _entryPriceValidatableValueSource.Invalidated -= OnEntryPriceValidatableChanged;
        _symbolModel.QuotesChanged -= OnQuotesChanged;

        base.Dispose();
    }
}
