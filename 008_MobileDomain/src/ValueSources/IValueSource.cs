/*
 * A readable value whose invalidation is signalled through both a listener event and a plain
 * event.
 */
using System;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.ValueSources
{
    /// <summary>
    /// TValue is covariant (out), so an IValueSource&lt;string&gt; can be used where an
    /// IValueSource&lt;object&gt; is expected.
    /// </summary>
    public interface IValueSource<out TValue>
    {
        TValue Value { get; }
        IEvent<IInvalidatedEventListener> InvalidatedEvent { get; }
        event Action Invalidated;
    }
}
