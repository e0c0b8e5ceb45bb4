/*
 * Listener called through OnUpdated when an update event fires.
 */
namespace Mobile.Domain.Listeners;

public interface IUpdatedEventListener
{
    void OnUpdated();
}
