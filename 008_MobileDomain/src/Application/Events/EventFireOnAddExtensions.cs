namespace Mobile.Domain.Application.Events;

/// <summary>
/// AddListener(listener, fireOnAdd: true) adds the listener and calls it once at once (see
/// EventListenerNotifier).
/// </summary>
public static class EventFireOnAddExtensions
{
    public static void AddListener<TListener>(this IEvent<TListener> @event, TListener listener, bool fireOnAdd) =>
        EventListenerNotifier.AddAndNotify(@event, listener, fireOnAdd);
}
