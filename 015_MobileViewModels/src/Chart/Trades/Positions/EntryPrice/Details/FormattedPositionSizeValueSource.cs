/*
 * Formatted size text for a position, delegated to an inner source built from the position's
 * symbol and size. The inner source is bound to one size. So on every position update this class
 * disposes it, builds a fresh one from the new size and invalidates itself. Between updates, it
 * forwards the inner source's own invalidations. The inner source is owned here and disposed
 * together with this one.
 */
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public class FormattedPositionSizeValueSource : ValueSourcePerDependency<string>
{
    private readonly IFormattedSizeValueSourceFactory _formattedSizeValueSourceFactory;
    private readonly IPosition _position;
    private IValueSourcePerDependency<string> _innerValueSource;

    public FormattedPositionSizeValueSource(IPosition position, IFormattedSizeValueSourceFactory formattedSizeValueSourceFactory)
    {
        _formattedSizeValueSourceFactory = formattedSizeValueSourceFactory;
        _position = position;
        _position.Updated += OnPositionUpdated;
        _innerValueSource = CreateInnerValueSourceAndSubscribe();
    }

    private void OnInnerValueSourceInvalidated()
    {
        Invalidate();
    }

    private void OnPositionUpdated(IPosition position)
    {
        // The old inner source is unsubscribed before it is disposed, so it no longer forwards
        // invalidations here.
        UnsubscribeFromInnerValueSourceAndDispose();
        _innerValueSource = CreateInnerValueSourceAndSubscribe();
        Invalidate();
    }

    private IValueSourcePerDependency<string> CreateInnerValueSourceAndSubscribe()
    {
        // Size is read only at creation time, so a later size change reaches the text only through
        // OnPositionUpdated.
        var innerValueSource = _formattedSizeValueSourceFactory.Create(_position.Symbol, _position.Size);
        innerValueSource.Invalidated += OnInnerValueSourceInvalidated;
        return innerValueSource;
    }

    protected override string CalculateValue()
    {
        return _innerValueSource.Value;
    }

    private void UnsubscribeFromInnerValueSourceAndDispose()
    {
        _innerValueSource.Invalidated -= OnInnerValueSourceInvalidated;
        _innerValueSource.Dispose();
    }

    public override void Dispose()
    {
        _position.Updated -= OnPositionUpdated;
        UnsubscribeFromInnerValueSourceAndDispose();
        base.Dispose();
    }
}
