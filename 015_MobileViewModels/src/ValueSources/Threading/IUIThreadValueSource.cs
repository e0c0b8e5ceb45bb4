/*
 * A value whose invalidation is offered both through an IEvent listener list and through a plain
 * event.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Threading;

public interface IUIThreadValueSource<T>
{
    T Value { get; }
    IEvent<IInvalidatedEventListener> InvalidatedEvent { get; }
    event Action Invalidated;
}
