/*
 * Supplies the current symbol's DigitsInfo as a cached value that is recalculated whenever the
 * symbol context reports a change, by reading the quote digits of whichever symbol the context
 * holds at that moment.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Base;

[Export(InstanceKind.PerDependency, typeof(IDigitsInfoValueSource))]
public class DigitsInfoValueSource : ValueSourcePerDependency<DigitsInfo>, IDigitsInfoValueSource
{
    private readonly ISymbolContext _symbolContext;

    public DigitsInfoValueSource(ISymbolContext symbolContext)
    {
        _symbolContext = symbolContext;
        _symbolContext.ValueChanged += Invalidate;
    }

    protected override DigitsInfo CalculateValue()
    {
        var symbol = _symbolContext.Value;
        ISymbolQuotes quotes = symbol;
        return quotes.DigitsInfo;
    }    

    public override void Dispose()
    {
        // Unsubscribing first keeps the symbol context from calling Invalidate on a source that
        // has already been disposed.
        _symbolContext.ValueChanged -= Invalidate;
        base.Dispose();
    }
}
