/*
 * Base for value sources that report changes on a single thread kind. Subscribers attach through
 * the Invalidated event or the InvalidatedEvent object. A subclass calls Invalidate to notify both
 * groups, with the plain Action listeners notified first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Events;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.ValueSources;

public abstract class AbstractValueSource<TValue> : MemoryTrackingObject, IValueSource<TValue>
{
    private readonly List<Action> _invalidatedListeners = new List<Action>();
    private readonly Event<IInvalidatedEventListener> _invalidatedEvent;
    
    protected readonly ThreadKind ThreadKind;

    public abstract TValue Value { get; }

    public event Action Invalidated
    {
        add
        {
            // Subscribing and unsubscribing go through the same thread check as Invalidate, so the
            // listener list is only touched from one thread kind.
            ThreadAssert.AlwaysThreadIs(ThreadKind);
            _invalidatedListeners.Add(value);
        }
        remove
        {
            ThreadAssert.AlwaysThreadIs(ThreadKind);
            _invalidatedListeners.Remove(value);
        }
    }

    public IEvent<IInvalidatedEventListener> InvalidatedEvent => _invalidatedEvent;

    protected AbstractValueSource(ThreadKind threadKind = ThreadKind.Main)
    {
        ThreadKind = threadKind;
        _invalidatedEvent = new Event<IInvalidatedEventListener>(threadKind, true);
    }

    protected virtual void Invalidate()
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        // Listeners run from a copy, so a listener that subscribes or unsubscribes during
        // notification changes the list without disturbing this pass.
        _invalidatedListeners.ToArray().ForEach(listener => listener());
        _invalidatedEvent.ForEachListener(l=>l.OnInvalidated());
    }
}
