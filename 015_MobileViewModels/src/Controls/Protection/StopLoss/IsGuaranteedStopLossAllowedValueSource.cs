using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protection.StopLoss;

/// <summary>
/// Whether the symbol a context holds allows a guaranteed stop loss, followed through symbol changes and the symbol's
/// own flag changes. False while the context holds no symbol.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IIsGuaranteedStopLossAllowedValueSource))]
public sealed class IsGuaranteedStopLossAllowedValueSource : ValueSourcePerDependency<bool>, IIsGuaranteedStopLossAllowedValueSource
{
    private readonly ISymbolContext _symbolContext;
    private ISymbol _symbol;

    public IsGuaranteedStopLossAllowedValueSource(ISymbolContext symbolContext)
    {
        _symbolContext = symbolContext;
        _symbolContext.ValueChanged += OnSymbolChanged;
        Attach(_symbolContext.Value);
    }

    protected override bool CalculateValue() => _symbol?.IsGuaranteedStopLossAllowed ?? false;

    private void OnSymbolChanged()
    {
        Attach(_symbolContext.Value);
        Invalidate();
    }

    private void Attach(ISymbol symbol)
    {
        if (_symbol != null)
        {
            _symbol.IsGuaranteedStopLossAllowedChanged -= Invalidate;
        }

        _symbol = symbol;
        if (_symbol != null)
        {
            _symbol.IsGuaranteedStopLossAllowedChanged += Invalidate;
        }
    }

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= OnSymbolChanged;
        Attach(null);
        base.Dispose();
    }
}
