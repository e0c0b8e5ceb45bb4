using Mobile.Domain.Application.Events;

namespace Mobile.Domain;

/// <summary>
/// AddListener(listener, tryToInvoke: true) adds the listener and calls it once at once (see
/// EventListenerNotifier).
/// </summary>
public static class EventTryToInvokeExtensions
{
    public static void AddListener<TListener, TAdded>(this IEvent<TListener> @event, TAdded listener, bool tryToInvoke) where TAdded : TListener =>
        EventListenerNotifier.AddAndNotify<TListener>(@event, listener, tryToInvoke);
}
