/*
 * Wraps a fixed value of any type as a per-dependency value source.
 */
namespace Mobile.Domain.ValueSources
{
    public interface IConstantValueSourceFactory
    {
        IValueSourcePerDependency<TValue> Create<TValue>(TValue value);
    }
}
