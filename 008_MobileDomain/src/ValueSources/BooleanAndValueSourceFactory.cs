/*
 * Exported factory that builds AND-combining boolean sources: Create wraps plain sources in
 * BooleanAndValueSource, and CreateDisposing hands per-dependency sources to
 * DisposingBooleanAndValueSource.
 */
using Core.Container;

namespace Mobile.Domain.ValueSources;

[Export(typeof(IBooleanAndValueSourceFactory))]
public class BooleanAndValueSourceFactory: IBooleanAndValueSourceFactory
{
    public IValueSourcePerDependency<bool> CreateDisposing(params IValueSourcePerDependency<bool>[] valueSources)
    {
        return new DisposingBooleanAndValueSource(valueSources);
    }

    public IValueSourcePerDependency<bool> Create(params IValueSource<bool>[] valueSources)
    {
        return new BooleanAndValueSource(valueSources);
    }
}
