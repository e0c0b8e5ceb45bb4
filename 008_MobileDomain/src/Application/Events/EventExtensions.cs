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
}
