using System;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

/// <summary>
/// The symbol's minimum distance for a protection (stop loss, guaranteed stop loss or take
/// profit), converted into pips at the base price: the side's quote for a market order, the entry
/// price for a pending order. Null while there is no base price.
/// </summary>
public sealed class ProtectionMinDistanceValueSource : ValueSourcePerDependency<decimal?>
{
    private readonly IDistanceCalculationService _distanceCalculationService;
    private readonly IEntryPriceContext _entryPriceContext;
    private readonly Func<ISymbol, TradeSide, Quote?> _marketBasePrice;
    private readonly Func<ISymbol, decimal> _minDistance;
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;

    /// <param name="entryPriceContext">Null for a market order; then the base price is the quote
    /// given by <paramref name="marketBasePrice"/>.</param>
    public ProtectionMinDistanceValueSource(IDistanceCalculationService distanceCalculationService,
        ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IEntryPriceContext entryPriceContext,
        Func<ISymbol, decimal> minDistance,
        Func<ISymbol, TradeSide, Quote?> marketBasePrice)
    {
        _distanceCalculationService = distanceCalculationService;
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;
        _entryPriceContext = entryPriceContext;
        _minDistance = minDistance;
        _marketBasePrice = marketBasePrice;

        _symbolContext.ValueChanged += Invalidate;
        _symbolContext.Updated += Invalidate;
        _tradeSideContext.ValueChanged += Invalidate;
        if (_entryPriceContext != null)
            _entryPriceContext.ValueChanged += Invalidate;
        else
            _symbolContext.QuotesChanged += OnQuotesChanged;
    }

    private void OnQuotesChanged(QuoteType quoteType)
    {
        Invalidate();
    }

    private Quote? GetBasePrice(ISymbol symbol)
    {
        if (_entryPriceContext == null)
            return _marketBasePrice(symbol, _tradeSideContext.Value);

        var entryPrice = _entryPriceContext.Value.Value;
        return entryPrice == null ? null : new Quote(symbol.DigitsInfo, entryPrice.Value);
    }

    protected override decimal? CalculateValue()
    {
        var symbol = _symbolContext.Value;
        if (symbol == null)
            return null;

        var basePrice = GetBasePrice(symbol);
        if (basePrice == null)
            return null;

        return _distanceCalculationService.CalculationDistanceInPips(symbol.DistanceType, _minDistance(symbol), basePrice.Value);
    }

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= Invalidate;
        _symbolContext.Updated -= Invalidate;
        _tradeSideContext.ValueChanged -= Invalidate;
        if (_entryPriceContext != null)
            _entryPriceContext.ValueChanged -= Invalidate;
        else
            _symbolContext.QuotesChanged -= OnQuotesChanged;
        base.Dispose();
    }
}
