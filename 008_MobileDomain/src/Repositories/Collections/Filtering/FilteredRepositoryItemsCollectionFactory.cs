/*
 * A singleton factory for filtered views over a source collection. It passes its collection
 * factory to every view it creates. The updatable variant also re-filters when an item reports an
 * update.
 */
using Core.Container;
using Mobile.Domain.Equality;

namespace Mobile.Domain.Repositories.Collections.Filtering;

[Export(InstanceKind.Singleton, As = typeof(IFilteredRepositoryItemsCollectionFactory))]
public class FilteredRepositoryItemsCollectionFactory : IFilteredRepositoryItemsCollectionFactory
{
    private readonly IRepositoryItemsCollectionFactory _repositoryItemsCollectionFactory;

    public FilteredRepositoryItemsCollectionFactory(IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
    {
        _repositoryItemsCollectionFactory = repositoryItemsCollectionFactory;
    }

    public IFilteredRepositoryItemsCollection<T> Create<T>(IRepositoryItems<T> sourceItems, IRepositoryItemsFilter<T> filter)
    {
        return new FilteredRepositoryItemsCollection<T>(sourceItems, filter, _repositoryItemsCollectionFactory);
    }

    /// <summary>
    /// T must implement INotifyUpdated because this view subscribes to each item's Updated event.
    /// </summary>
    public IFilteredRepositoryItemsCollection<T> CreateUpdatable<T>(IRepositoryItems<T> sourceItems, IRepositoryItemsFilter<T> filter) where T : INotifyUpdated
    {
        return new UpdatableFilteredRepositoryItemsCollection<T>(sourceItems, filter, _repositoryItemsCollectionFactory);
    }
}
