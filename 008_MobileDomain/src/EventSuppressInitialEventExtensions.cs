using Mobile.Domain.Application.Events;

namespace Mobile.Domain;

/// <summary>
/// AddListener(listener, suppressInitialEvent: true) only adds the listener; with false it also
/// calls it once at once (see EventListenerNotifier).
/// </summary>
public static class EventSuppressInitialEventExtensions
{
    public static void AddListener<TListener, TAdded>(this IEvent<TListener> @event, TAdded listener, bool suppressInitialEvent) where TAdded : TListener =>
        EventListenerNotifier.AddAndNotify<TListener>(@event, listener, !suppressInitialEvent);
}
