/*
 * Base for pending-order price limits, where the base price is the order's entry price rather than
 * a symbol quote, so symbol and side are ignored when it is read. Changes of the entry price
 * context invalidate the cached limit, and Dispose detaches that handler before the base class
 * cleans up.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

/// <summary>
/// For a pending order the protection is measured from the order's entry price.
/// </summary>
public abstract class PendingOrderPriceLimitValueSourceBase : PriceLimitValueSourceBase
{
    private readonly IEntryPriceContext _entryPriceContext;

    protected PendingOrderPriceLimitValueSourceBase(IValueSourcePerDependency<decimal?> minDistanceInPipsValueSource,
        ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IEntryPriceContext entryPriceContext)
        : base(minDistanceInPipsValueSource, symbolContext, tradeSideContext)
    {
        _entryPriceContext = entryPriceContext;
        // Without this handler, a new entry price would leave the limit computed from the old one
        // until something else invalidated it.
        _entryPriceContext.ValueChanged += Invalidate;
    }

    protected override decimal? GetBasePrice(ISymbol symbol, TradeSide tradeSide)
    {
        return _entryPriceContext.Value.Value;
    }

    public override void Dispose()
    {
        _entryPriceContext.ValueChanged -= Invalidate;
        base.Dispose();
    }
}
