using Mobile.Domain.Application.Events;

namespace Mobile.Domain;

/// <summary>
/// AddListener(listener, fireOnAdd: true) adds the listener and calls it once at once (see
/// EventListenerNotifier).
/// </summary>
public static class EventFireOnAddExtensions
{
    public static void AddListener<TListener, TAdded>(this IEvent<TListener> @event, TAdded listener, bool fireOnAdd) where TAdded : TListener =>
        EventListenerNotifier.AddAndNotify<TListener>(@event, listener, fireOnAdd);
}
