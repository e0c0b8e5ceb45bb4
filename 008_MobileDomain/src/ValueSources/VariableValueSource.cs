/*
 * Settable value source that notifies only on change. A new value is compared with object.Equals.
 * When it differs, the before hook runs, the value is stored, the after hook runs, and then plain
 * Action subscribers and InvalidatedEvent listeners are notified in that order.
 */
using Mobile.Domain.Application.Events;
using System;
using System.Collections.Generic;
using Core.Tools.Extensions;
using Core.Tools.Threading;

namespace Mobile.Domain.ValueSources;

public class VariableValueSource<TValue> : IVariableValueSource<TValue>
{
    private readonly Event<IInvalidatedEventListener> _invalidatedEvent;
    /// <summary>
    /// A list, so the same handler added twice is invoked twice, and Remove drops one occurrence.
    /// </summary>
    private readonly List<Action> _invalidatedListeners = new();
    private TValue _value;

    public event Action Invalidated
    {
        add => _invalidatedListeners.Add(value);
        remove => _invalidatedListeners.Remove(value);
    }

    public TValue Value
    {
        get => _value;
        private set
        {
            if (Equals(_value, value))
            {
                return;
            }

            OnBeforeValueChange();
            _value = value;
            OnAfterValueChange();
            RaiseInvalidated();
        }
    }

    public IEvent<IInvalidatedEventListener> InvalidatedEvent => _invalidatedEvent;

    public VariableValueSource(TValue initialValue = default, ThreadKind threadKind = ThreadKind.Nontrivial)
    {
        _value = initialValue;
        _invalidatedEvent = new Event<IInvalidatedEventListener>(threadKind, forceBeTrigerredOnSameThread: true);
    }
    
    public void SetValue(TValue value)
    {
        Value = value;
    }

    protected virtual void RaiseInvalidated()
    {
        // Iterates a copy, so handlers that subscribe or unsubscribe while being invoked do not
        // disturb the loop.
        _invalidatedListeners.ToArray().ForEach(static listener => listener.Invoke());
        _invalidatedEvent.ForEachListener(static l => l.OnInvalidated());
    }

    // ReSharper disable once VirtualMemberNeverOverridden.Global
    protected virtual void OnBeforeValueChange()
    {
    }

    // ReSharper disable once VirtualMemberNeverOverridden.Global
    protected virtual void OnAfterValueChange()
    {
    }
}
