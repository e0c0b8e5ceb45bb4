/*
 * Keeps two derived distances for one position, the stop-loss distance and the LanmeTor distance,
 * as value sources built by the position values factory. On each PositionUpdated, both sources are
 * rebuilt for the current position and swapped in. When either source is invalidated, Recalculated
 * fires. The instance disposes the sources it holds on swap or on Dispose.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Positions;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

[Export(InstanceKind.InstancePerDependency, typeof(IPositionContextCalculatedValues))]
public sealed class PositionContextCalculatedValues : IPositionContextCalculatedValues
{
    private readonly IPositionContext _positionContext;
    private readonly IPositionValuesFactory _positionValuesFactory;

    /// <summary>
    /// Null before the constructor's first OnPositionUpdated and after Dispose; the public
    /// properties then read null.
    /// </summary>
    private IValueSourcePerDependency<decimal?>? _stopLossDistanceValue;
    private IValueSourcePerDependency<decimal?>? _lanmeTorDistanceValue;

    public PositionContextCalculatedValues(
        IPositionContext positionContext,
        IPositionValuesFactory positionValuesFactory)
    {
        _positionContext = positionContext;
        _positionValuesFactory = positionValuesFactory;
        _positionContext.PositionUpdated += OnPositionUpdated;
        // Called once here so the distances exist immediately rather than only after the first
        // update.
        OnPositionUpdated();
    }

    public event Action? Recalculated;

    public decimal? StopLossDistance => _stopLossDistanceValue?.Value;
    public decimal? LanmeTorDistance => _lanmeTorDistanceValue?.Value;

    private void UpdateValueSource(ref IValueSourcePerDependency<decimal?>? valueSource,
        IValueSourcePerDependency<decimal?>? newValueSource)
    {
        // Same reference means nothing to swap; without this check the source would be disposed
        // and then kept.
        if (valueSource == newValueSource)
            return;

        // unregister from old
        if (valueSource is not null)
        {
            valueSource.Invalidated -= OnValueChanged;
            valueSource.Dispose();
        }

        // register to new
        valueSource = newValueSource;
        if (valueSource is not null)
        {
            valueSource.Invalidated += OnValueChanged;
        }
    }

    private void OnValueChanged()
    {
        Recalculated.Raise();
    }

    private void OnPositionUpdated()
    {
        // A swap raises no Recalculated by itself, so listeners must also refresh on
        // PositionUpdated.
        UpdateValueSource(ref _stopLossDistanceValue,
            _positionValuesFactory.CreateStopLossDistanceValue(_positionContext.Value));
        UpdateValueSource(ref _lanmeTorDistanceValue,
            _positionValuesFactory.CreateLanmeTorDistanceValue(_positionContext.Value));
    }

    public void Dispose()
    {
        UpdateValueSource(ref _stopLossDistanceValue, null);
        UpdateValueSource(ref _lanmeTorDistanceValue, null);
        _positionContext.PositionUpdated -= OnPositionUpdated;
    }
}
