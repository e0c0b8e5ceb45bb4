using Mobile.Domain.Application.Events;

namespace Mobile.Domain;

/// <summary>
/// AddListener(listener, autoRemove: true) first removes an earlier registration of the same
/// listener, so adding it again does not trip the unique check; with false it is a plain add.
/// </summary>
public static class EventAutoRemoveExtensions
{
    public static void AddListener<TListener, TAdded>(this IEvent<TListener> @event, TAdded listener, bool autoRemove) where TAdded : TListener
    {
        if (autoRemove)
        {
            @event.RemoveAndAddListener(listener);
            return;
        }

        @event.AddListener(listener);
    }
}
