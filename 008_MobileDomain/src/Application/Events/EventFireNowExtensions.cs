namespace Mobile.Domain.Application.Events;

/// <summary>
/// AddListener(listener, fireNow: true) adds the listener and calls it once at once (see
/// EventListenerNotifier).
/// </summary>
public static class EventFireNowExtensions
{
    public static void AddListener<TListener>(this IEvent<TListener> @event, TListener listener, bool fireNow) =>
        EventListenerNotifier.AddAndNotify(@event, listener, fireNow);
}
