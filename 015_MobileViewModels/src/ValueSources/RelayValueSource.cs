/*
 * Generic adapter that derives a value from any object that raises UpdatedEvent. The getter is
 * applied to the object on each calculation, and every update invalidates the result until Dispose
 * unsubscribes.
 */
using Mobile.Domain.Equality;
using Mobile.Domain.Listeners;
using Mobile.Domain.ValueSources;
using System;

namespace Mobile.ViewModels.ValueSources;

public class RelayValueSource<T, TValue> : ValueSourcePerDependency<TValue>, IUpdatedEventListener
    where T : INotifyUpdatedEvent
{
    private readonly T _obj;
    private readonly Func<T, TValue> _valueGetter;

    public RelayValueSource(T obj, Func<T, TValue> valueGetter)
    {
        _obj = obj;
        _valueGetter = valueGetter;

        _obj.UpdatedEvent.AddListener(this, true);
    }

    public void OnUpdated() => Invalidate();

    /// <summary>
    /// Only changes signalled by _obj's UpdatedEvent trigger recalculation; other values the getter
    /// reads are not watched.
    /// </summary>
    protected override TValue CalculateValue() => _valueGetter(_obj);

    public override void Dispose()
    {
        _obj.UpdatedEvent.RemoveListener(this);

        base.Dispose();
    }
}
