using Mobile.Domain.Application.Events;

namespace Mobile.Domain;

/// <summary>
/// AddListener(listener, fireNow: true) adds the listener and calls it once at once (see
/// EventListenerNotifier).
/// </summary>
public static class EventFireNowExtensions
{
    public static void AddListener<TListener, TAdded>(this IEvent<TListener> @event, TAdded listener, bool fireNow) where TAdded : TListener =>
        EventListenerNotifier.AddAndNotify<TListener>(@event, listener, fireNow);
}
