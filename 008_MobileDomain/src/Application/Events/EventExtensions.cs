namespace Mobile.Domain.Application.Events;

public static class EventExtensions
{
    /// <summary>
    /// Removing first keeps the unique check in AddListener from throwing for a listener already
    /// subscribed. During a raise both steps are queued and replayed in this order.
    /// </summary>
    public static void RemoveAndAddListener<T>(this IEvent<T> @event, T subscriber)
    {
        @event.RemoveListener(subscriber);
        @event.AddListener(subscriber);
    }

    /// <summary>
    /// Adds a listener that may have several raises merged into one callback. These events are
    /// raised synchronously, one callback per raise, so there is never a backlog to merge and the
    /// listener is added as a unique one.
    /// </summary>
    public static void AddListener<T>(this IEvent<T> @event, T listener, bool compressEvents)
    {
        @event.AddListener(listener, verifyListenerIsUnique: true);
    }
}
