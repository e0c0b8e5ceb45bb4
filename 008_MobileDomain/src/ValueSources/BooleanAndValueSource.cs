/*
 * Logical AND of several boolean sources, recomputed in CalculateValue. Any input's Invalidated
 * event invalidates this source, and Dispose detaches those handlers before the base cleanup.
 */
using System.Linq;

namespace Mobile.Domain.ValueSources;

public class BooleanAndValueSource: ValueSourcePerDependency<bool>
{
    private readonly IValueSource<bool>[] _valueSources;

    public BooleanAndValueSource(params IValueSource<bool>[] valueSources)
    {
        _valueSources = valueSources;

        foreach (IValueSource<bool> source in _valueSources)
        {
            source.Invalidated += OnValueSourceChanged;
        }
    }

    private void OnValueSourceChanged()
    {
        Invalidate();
    }

    protected override bool CalculateValue()
    {
        // With no sources, All returns true; evaluation stops at the first false.
        return _valueSources.All(source => source.Value);
    }

    public override void Dispose()
    {
        foreach (IValueSource<bool> source in _valueSources)
        {
            source.Invalidated -= OnValueSourceChanged;
        }
        
        base.Dispose();
    }
}
