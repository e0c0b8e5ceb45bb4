/*
 * Listener callback for the coarse change notification exposed by ChangedEvent; it carries no
 * details.
 */
namespace Mobile.Domain.Repositories.Collections
{
    public interface IRepositoryItemsChangedEventListener
    {
        void OnCollectionChanged();
    }
}
