/*
 * Disposable filtered view that can be re-evaluated as a whole or for one item, with a membership
 * check.
 */
namespace Mobile.Domain.Repositories.Collections.Filtering
{
    public interface IFilteredRepositoryItemsCollection<T> : IDisposableRepositoryItems<T>
    {
        void Refresh();

        bool Contains(T value);

        void Refresh(T item);
    }
}
