/*
 * Exposes a position's entry price as a read-only value source bound to the main thread. Each
 * Updated event from the position invalidates the value, and recalculation reads EntryPrice again.
 * It reports itself as always valid and rejects edits. Dispose detaches it from the position's
 * Updated event.
 */
using System;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

[Export(InstanceKind.PerDependency, typeof(IPositionEntryPriceValidatableValueSource))]
public class PositionEntryPriceValidatableValueSource : ValueSourcePerDependency<double?>, IPositionEntryPriceValidatableValueSource
{
    private readonly IPosition _position;

    public PositionEntryPriceValidatableValueSource(IPosition position) : base(ThreadKind.Main)
    {
        _position = position;

        _position.Updated += OnPositionUpdated;
    }

    public void SetDirtyValue(double? dirtyValue)
    {
        throw new NotSupportedException();
    }

    public bool IsValidValue { get; } = true;

    public event Action IsValidValueChanged;

    private void OnPositionUpdated(IPosition position)
    {
        Invalidate();
    }

    protected override double? CalculateValue()
    {
        // The cast to double means this source never yields null.
        return (double)_position.EntryPrice;
    }

    public override void Dispose()
    {
        _position.Updated -= OnPositionUpdated;

        base.Dispose();
    }
}
