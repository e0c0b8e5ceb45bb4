/*
 * Adapters for plain value sources. AsPerDependency adds a Dispose that does nothing. AsEager
 * picks the decorator that also disposes the inner source when that source is per-dependency, and
 * the plain eager decorator otherwise.
 */
using Core.Tools.Threading;

namespace Mobile.Domain.ValueSources;

public static class ValueSourceExtensions
{
    public static IValueSourcePerDependency<TValue> AsPerDependency<TValue>(this IValueSource<TValue> valueSource)
    {
        return new ValueSourcePerDependencyDecorator<TValue>(valueSource);
    }

    public static IEagerValueSource<TValue> AsEager<TValue>(this IValueSource<TValue> valueSource, ThreadKind threadKind = ThreadKind.Nontrivial)
    {
        if (valueSource is IValueSourcePerDependency<TValue> valueSourcePerDependency)
        {
            return new EagerValueSourcePerDependencyDecorator<TValue>(valueSourcePerDependency, threadKind);
        }

        return new EagerValueSourceDecorator<TValue>(valueSource, threadKind);
    }
}
