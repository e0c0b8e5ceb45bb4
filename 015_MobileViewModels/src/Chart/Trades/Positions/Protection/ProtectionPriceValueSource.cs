/*
 * Supplies the protection price shown on the chart and lets an edited value override the stored
 * one. SetDirtyValue holds the edit until the protection's Updated event discards it.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Protection;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

[Export(InstanceKind.PerDependency, typeof(IProtectionPriceValueSource))]
public class ProtectionPriceValueSource : ValueSourcePerDependency<double?>, IProtectionPriceValueSource
{
    private readonly IProtection _protection;
    private double? _dirtyValue;

    public ProtectionPriceValueSource(IProtection protection) : base(ThreadKind.Main)
    {
        _protection = protection;
        _protection.Updated += OnProtectionUpdated;
    }

    public void SetDirtyValue(double? dirtyValue)
    {
        _dirtyValue = dirtyValue;

        Invalidate();
    }

    private void OnProtectionUpdated()
    {
        _dirtyValue = null;

        Invalidate();
    }

    protected override double? CalculateValue()
    {
        // For example, with a stored price of 1.25 and an edit of 1.30 this returns 1.30. After
        // SetDirtyValue(null) or an Updated event it returns 1.25 again.
        return _dirtyValue ?? (double?)_protection.ProtectionPrice;
    }

    public override void Dispose()
    {
        _protection.Updated -= OnProtectionUpdated;

        base.Dispose();
    }
}
