using Mobile.Domain.Application.Events;

namespace Mobile.Domain;

/// <summary>
/// AddListener(listener, forceWeakReference: true). Events here hold their listeners strongly in
/// their own collection, so the listener is added as usual either way; callers that pass the flag
/// remove the listener again in Dispose.
/// </summary>
public static class EventForceWeakReferenceExtensions
{
    public static void AddListener<TListener, TAdded>(this IEvent<TListener> @event, TAdded listener, bool forceWeakReference) where TAdded : TListener =>
        @event.AddListener(listener);
}
