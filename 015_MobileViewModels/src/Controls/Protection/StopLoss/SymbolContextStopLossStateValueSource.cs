/*
 * Follows the stop loss state of whatever symbol the symbol context currently holds. On each
 * symbol change it disposes the inner state source built for the old symbol, asks the factory for
 * one for the new symbol and invalidates itself. The inner source's invalidations are forwarded as
 * well, so the cached value is recalculated on demand.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protection.StopLoss;

/// <summary>
/// The stop loss state of the symbol a context holds: the symbol's own state source, made again whenever the context
/// moves to another symbol.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ISymbolContextStopLossStateValueSource))]
public sealed class SymbolContextStopLossStateValueSource : ValueSourcePerDependency<StopLossState>, ISymbolContextStopLossStateValueSource
{
    private readonly ISymbolContext _symbolContext;
    private readonly Func<ISymbol, IStopLossStateValueSource> _stopLossStateValueSourceFactory;
    /// <summary>
    /// Null while the context holds no symbol; this class creates, owns and disposes it.
    /// </summary>
    private IStopLossStateValueSource _inner;

    public SymbolContextStopLossStateValueSource(ISymbolContext symbolContext,
        Func<ISymbol, IStopLossStateValueSource> stopLossStateValueSourceFactory)
    {
        _symbolContext = symbolContext;
        _stopLossStateValueSourceFactory = stopLossStateValueSourceFactory;

        _symbolContext.ValueChanged += OnSymbolChanged;
        AttachInner();
    }

    /// <summary>
    /// With no inner source, for example when no symbol is selected, the state is None.
    /// </summary>
    protected override StopLossState CalculateValue() => _inner?.Value ?? StopLossState.None;

    private void OnSymbolChanged()
    {
        DetachInner();
        AttachInner();
        // Invalidate comes last so the recalculation already reads the new inner source.
        Invalidate();
    }

    private void AttachInner()
    {
        if (_symbolContext.Value == null)
        {
            return;
        }

        _inner = _stopLossStateValueSourceFactory(_symbolContext.Value);
        _inner.Invalidated += Invalidate;
    }

    private void DetachInner()
    {
        if (_inner == null)
        {
            return;
        }

        _inner.Invalidated -= Invalidate;
        _inner.Dispose();
        _inner = null;
    }

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= OnSymbolChanged;
        DetachInner();
        base.Dispose();
    }
}
