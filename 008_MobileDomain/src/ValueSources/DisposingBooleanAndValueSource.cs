/*
 * AND-combination of boolean sources that also owns them: disposing it disposes each input source
 * in order, then the base.
 */
using System.Linq;

namespace Mobile.Domain.ValueSources;

public class DisposingBooleanAndValueSource : BooleanAndValueSource
{
    private readonly IValueSourcePerDependency<bool>[] _valueSources;

    /// <summary>
    /// Cast element by element because the base takes plain boolean sources.
    /// </summary>
    public DisposingBooleanAndValueSource(params IValueSourcePerDependency<bool>[] valueSources) : base(valueSources.Select(static source => (IValueSource<bool>)source).ToArray())
    {
        _valueSources = valueSources;
    }

    public override void Dispose()
    {
        foreach (IValueSourcePerDependency<bool> valueSource in _valueSources)
        {
            valueSource.Dispose();
        }
        
        base.Dispose();
    }
}
