using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Protections;

/// <summary>
/// The price a protection of a new order would trigger at: its pips from the entry price, on the order's side, at the
/// symbol's digits. Null while the protection is off or no entry price is known. The entry price source belongs to
/// the caller and is not disposed here.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IEstimatedPriceValueSource))]
public sealed class EstimatedPriceValueSource : ValueSourcePerDependency<decimal?>, IEstimatedPriceValueSource
{
    private readonly IEntryPriceValueSource _entryPriceValueSource;
    private readonly IProtectionContext _protectionContext;
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;

    public EstimatedPriceValueSource(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IEntryPriceValueSource entryPriceValueSource,
        IProtectionContext protectionContext)
    {
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;
        _entryPriceValueSource = entryPriceValueSource;
        _protectionContext = protectionContext;

        _symbolContext.ValueChanged += Invalidate;
        _tradeSideContext.ValueChanged += Invalidate;
        _entryPriceValueSource.Invalidated += Invalidate;
        _protectionContext.IsEnabledChanged += Invalidate;
        _protectionContext.PipsValueChanged += Invalidate;
    }

    protected override decimal? CalculateValue() =>
        _symbolContext.Value is { } symbol && _entryPriceValueSource.Value is { } entryPrice
            ? _protectionContext.GetPrice(_tradeSideContext.Value, symbol.DigitsInfo, entryPrice)
            : null;

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= Invalidate;
        _tradeSideContext.ValueChanged -= Invalidate;
        _entryPriceValueSource.Invalidated -= Invalidate;
        _protectionContext.IsEnabledChanged -= Invalidate;
        _protectionContext.PipsValueChanged -= Invalidate;
        base.Dispose();
    }
}
