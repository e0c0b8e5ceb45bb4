using System;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protections;

/// <summary>
/// A value of a position's protection that depends on the protection's pips (profit at the
/// protection, its share of the balance). The inner source, made for the position's symbol and size
/// and the current pips, is rebuilt whenever the pips or the position change.
/// </summary>
public sealed class PositionProtectionPipsValueSource<TInner, TValue> : ValueSourcePerDependency<TValue>
{
    private readonly Func<ISymbol, Size, decimal, IValueSourcePerDependency<TInner>> _innerFactory;
    private readonly Func<TInner, TValue> _map;
    private readonly IPositionContext _positionContext;
    private readonly IProtectionContext _protectionContext;
    private IValueSourcePerDependency<TInner> _inner;

    public PositionProtectionPipsValueSource(IPositionContext positionContext,
        IProtectionContext protectionContext,
        Func<ISymbol, Size, decimal, IValueSourcePerDependency<TInner>> innerFactory,
        Func<TInner, TValue> map)
    {
        _positionContext = positionContext;
        _protectionContext = protectionContext;
        _innerFactory = innerFactory;
        _map = map;

        _positionContext.ValueChanged += Rebuild;
        _positionContext.PositionUpdated += Rebuild;
        _protectionContext.PipsValueChanged += Rebuild;

        CreateInner();
    }

    private void CreateInner()
    {
        var position = _positionContext.Value;
        _inner = position == null ? null : _innerFactory(position.Symbol, position.Size, _protectionContext.PipsValue);
        if (_inner != null)
            _inner.Invalidated += Invalidate;
    }

    private void DisposeInner()
    {
        if (_inner == null)
            return;

        _inner.Invalidated -= Invalidate;
        _inner.Dispose();
        _inner = null;
    }

    private void Rebuild()
    {
        DisposeInner();
        CreateInner();
        Invalidate();
    }

    protected override TValue CalculateValue()
    {
        return _inner == null ? default : _map(_inner.Value);
    }

    public override void Dispose()
    {
        _positionContext.ValueChanged -= Rebuild;
        _positionContext.PositionUpdated -= Rebuild;
        _protectionContext.PipsValueChanged -= Rebuild;
        DisposeInner();
        base.Dispose();
    }
}
