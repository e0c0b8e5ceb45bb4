using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

/// <summary>
/// The price a new market order would enter at: the ask for a buy, the bid for a sell, followed through symbol,
/// side and quote changes. Null while the side's quote is missing.
/// </summary>
public sealed class MarketOrderEntryPriceValueSource : ValueSourcePerDependency<decimal?>, IEntryPriceValueSource
{
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;

    public MarketOrderEntryPriceValueSource(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext)
    {
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;

        _symbolContext.ValueChanged += Invalidate;
        _symbolContext.QuotesChanged += OnQuotesChanged;
        _tradeSideContext.ValueChanged += Invalidate;
    }

    protected override decimal? CalculateValue() => _symbolContext.Value?.GetMarketOrderEntryPrice(_tradeSideContext.Value);

    private void OnQuotesChanged(QuoteType quoteType) => Invalidate();

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= Invalidate;
        _symbolContext.QuotesChanged -= OnQuotesChanged;
        _tradeSideContext.ValueChanged -= Invalidate;
        base.Dispose();
    }
}
