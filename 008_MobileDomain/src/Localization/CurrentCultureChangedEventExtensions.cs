using Mobile.Domain.Application.Events;

namespace Mobile.Domain.Localization;

public static class CurrentCultureChangedEventExtensions
{
    /// <summary>
    /// Adds the listener; with <paramref name="notifyIfCurrent"/> it is also called at once, so it
    /// starts from the current culture.
    /// </summary>
    public static void AddListener(this IEvent<ICurrentCultureChangedListener> currentCultureChangedEvent,
                                   ICurrentCultureChangedListener listener,
                                   bool notifyIfCurrent)
    {
        currentCultureChangedEvent.AddListener(listener);
        if (notifyIfCurrent)
        {
            listener.OnCurrentCultureChanged();
        }
    }
}
