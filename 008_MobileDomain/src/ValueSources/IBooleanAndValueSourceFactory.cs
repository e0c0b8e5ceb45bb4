/*
 * Produces one boolean source from many. Because of params, any count of sources can be passed,
 * including none. CreateDisposing takes per-dependency sources, while Create takes plain ones.
 */
namespace Mobile.Domain.ValueSources
{
    public interface IBooleanAndValueSourceFactory
    {
        IValueSourcePerDependency<bool> CreateDisposing(params IValueSourcePerDependency<bool>[] valueSources);
        IValueSourcePerDependency<bool> Create(params IValueSource<bool>[] valueSources);
    }
}
