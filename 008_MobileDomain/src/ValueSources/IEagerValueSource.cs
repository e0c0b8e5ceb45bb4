using System;

namespace Mobile.Domain.ValueSources;

/// <summary>
/// Re-reads its value on each invalidation of what it wraps and raises its own invalidation only on
/// a change. Disposing it unsubscribes from the wrapped source.
/// </summary>
public interface IEagerValueSource<out TValue> : IValueSourcePerDependency<TValue>
{
}
