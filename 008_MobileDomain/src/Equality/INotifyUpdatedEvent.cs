/*
 * Exposes an update event whose subscribers are IUpdatedEventListener instances.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.Listeners;

namespace Mobile.Domain.Equality;

public interface INotifyUpdatedEvent
{
    IEvent<IUpdatedEventListener> UpdatedEvent { get; }
}
