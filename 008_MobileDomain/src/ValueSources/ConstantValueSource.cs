/*
 * A value source whose value never changes. Invalidated ignores added and removed handlers,
 * InvalidatedEvent is a fresh event this class never fires, and Dispose does nothing. From infers
 * TValue from its argument, so From(5) gives a ConstantValueSource<int>.
 */
using System;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.ValueSources
{
    public sealed class ConstantValueSource<TValue> : IValueSourcePerDependency<TValue>
    {
        public IEvent<IInvalidatedEventListener> InvalidatedEvent { get; } = new Event<IInvalidatedEventListener>();

        public ConstantValueSource(TValue value)
        {
            Value = value;
        }

        public TValue Value { get; }
        public event Action? Invalidated
        {
            add
            {
            }
            remove
            {
            }
        }
        public void Dispose()
        {
        }
    }

    public static class ConstantValueSource
    {
        public static ConstantValueSource<TValue> From<TValue>(TValue value)
        {
            return new ConstantValueSource<TValue>(value);
        }
    }
}
