/*
 * Wraps a nullable value source and reports its value minus the symbol's current spread. It
 * recalculates when the inner source is invalidated or when quotes change. The decorator owns the
 * inner source: it removes both handlers and disposes the inner source in Dispose.
 */
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

public class SpreadStopLossValueSourceDecorator : ValueSourcePerDependency<decimal?>
{
    private readonly IValueSourcePerDependency<decimal?> _internalValueSource;
    private readonly ISymbolContext _symbolContext;

    public SpreadStopLossValueSourceDecorator(ISymbolContext symbolContext,
        IValueSourcePerDependency<decimal?> internalValueSource) :
        base(ThreadKind.BusinessLogic)
    {
        _internalValueSource = internalValueSource;
        _symbolContext = symbolContext;

        _symbolContext.QuotesChanged += OnQuotesChanged;
        _internalValueSource.Invalidated += OnInternalInternalValueSourceInvalidated;
    }

    private void OnInternalInternalValueSourceInvalidated()
    {
        Invalidate();
    }

    private void OnQuotesChanged(QuoteType _)
    {
        Invalidate();
    }

    protected override decimal? CalculateValue()
    {
        var baseValue = _internalValueSource.Value;
        var currentSpread = _symbolContext.Value.Spread;

        // Example: a base of 20 and a spread of 1.5 gives 18.5; if either one is null, the result
        // is null.
        return baseValue is not null && currentSpread is not null ? baseValue.Value - currentSpread.Value : null;
    }

    public override void Dispose()
    {
        _symbolContext.QuotesChanged -= OnQuotesChanged;
        _internalValueSource.Invalidated -= OnInternalInternalValueSourceInvalidated;

        // The inner source is disposed here because this decorator took ownership of it.
        _internalValueSource.Dispose();
        base.Dispose();
    }
}
