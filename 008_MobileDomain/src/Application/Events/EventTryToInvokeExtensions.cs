namespace Mobile.Domain.Application.Events;

/// <summary>
/// AddListener(listener, tryToInvoke: true) adds the listener and calls it once at once (see
/// EventListenerNotifier).
/// </summary>
public static class EventTryToInvokeExtensions
{
    public static void AddListener<TListener>(this IEvent<TListener> @event, TListener listener, bool tryToInvoke) =>
        EventListenerNotifier.AddAndNotify(@event, listener, tryToInvoke);
}
