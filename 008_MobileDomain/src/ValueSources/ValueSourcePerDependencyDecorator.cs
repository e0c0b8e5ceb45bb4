/*
 * Presents any value source as a per-dependency one by forwarding Value, InvalidatedEvent and
 * Invalidated subscriptions to it.
 */
using System;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.ValueSources;

public class ValueSourcePerDependencyDecorator<TValue> : IValueSourcePerDependency<TValue>
{
    private readonly IValueSource<TValue> _decoratedValueSource;

    public ValueSourcePerDependencyDecorator(IValueSource<TValue> decoratedValueSource)
    {
        _decoratedValueSource = decoratedValueSource;
    }

    public TValue Value => _decoratedValueSource.Value;
    public IEvent<IInvalidatedEventListener> InvalidatedEvent => _decoratedValueSource.InvalidatedEvent;

    public event Action Invalidated
    {
        add => _decoratedValueSource.Invalidated += value;
        remove => _decoratedValueSource.Invalidated -= value;
    }

    /// <summary>
    /// Does nothing, so disposing the decorator neither disposes the wrapped source nor detaches
    /// handlers added through it.
    /// </summary>
    public void Dispose()
    {
    }
}
