/*
 * Builds filtered views over a source collection. The updatable variant requires items that
 * implement INotifyUpdated, so item-level update notifications are available to it.
 */
using Mobile.Domain.Equality;

namespace Mobile.Domain.Repositories.Collections.Filtering
{
    public interface IFilteredRepositoryItemsCollectionFactory
    {
        IFilteredRepositoryItemsCollection<T> Create<T>(IRepositoryItems<T> sourceItems,
            IRepositoryItemsFilter<T> filter);

        IFilteredRepositoryItemsCollection<T> CreateUpdatable<T>(
            IRepositoryItems<T> sourceItems, IRepositoryItemsFilter<T> filter) where T : INotifyUpdated;
    }
}
