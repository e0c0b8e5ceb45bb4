using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

/// <summary>
/// Base price moved by the minimum distance (in pips) away from the protection side: below the
/// base price for a buy stop loss or a sell take profit, above it otherwise. Without a base price
/// the limit is open (decimal.MaxValue or MinValue), so no price breaks it.
/// </summary>
public abstract class PriceLimitValueSourceBase : ValueSourcePerDependency<decimal>, IPriceLimitValueSource
{
    private readonly IValueSourcePerDependency<decimal?> _minDistanceInPipsValueSource;

    protected PriceLimitValueSourceBase(IValueSourcePerDependency<decimal?> minDistanceInPipsValueSource,
        ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext)
    {
        _minDistanceInPipsValueSource = minDistanceInPipsValueSource;
        SymbolContext = symbolContext;
        TradeSideContext = tradeSideContext;

        _minDistanceInPipsValueSource.Invalidated += Invalidate;
        SymbolContext.ValueChanged += Invalidate;
        SymbolContext.QuotesChanged += OnQuotesChanged;
        TradeSideContext.ValueChanged += Invalidate;
    }

    protected ISymbolContext SymbolContext { get; }

    protected IContext<TradeSide> TradeSideContext { get; }

    /// <summary>
    /// True when the protection lies below the base price for a buy (stop loss), false when above
    /// (take profit). A sell is the mirror image.
    /// </summary>
    protected abstract bool IsBelowBasePriceForBuy { get; }

    protected abstract decimal? GetBasePrice(ISymbol symbol, TradeSide tradeSide);

    private bool IsBelow(TradeSide tradeSide) => tradeSide == TradeSide.Buy ? IsBelowBasePriceForBuy : !IsBelowBasePriceForBuy;

    protected override decimal CalculateValue()
    {
        var tradeSide = TradeSideContext.Value;
        var isBelow = IsBelow(tradeSide);
        var symbol = SymbolContext.Value;
        var basePrice = symbol == null ? null : GetBasePrice(symbol, tradeSide);
        if (basePrice == null)
            return isBelow ? decimal.MaxValue : decimal.MinValue;

        var distance = (_minDistanceInPipsValueSource.Value ?? 0m) * symbol.DigitsInfo.PipSize;
        var limit = isBelow ? basePrice.Value - distance : basePrice.Value + distance;
        return symbol.DigitsInfo.RoundPrice(limit);
    }

    private void OnQuotesChanged(QuoteType quoteType)
    {
        Invalidate();
    }

    public override void Dispose()
    {
        _minDistanceInPipsValueSource.Invalidated -= Invalidate;
        SymbolContext.ValueChanged -= Invalidate;
        SymbolContext.QuotesChanged -= OnQuotesChanged;
        TradeSideContext.ValueChanged -= Invalidate;
        _minDistanceInPipsValueSource.Dispose();
        base.Dispose();
    }
}
