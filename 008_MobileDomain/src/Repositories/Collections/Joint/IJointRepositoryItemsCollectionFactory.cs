/*
 * Joins any number of same-typed item collections into one; the collections are passed as a params
 * array.
 */
namespace Mobile.Domain.Repositories.Collections.Joint
{
    public interface IJointRepositoryItemsCollectionFactory
    {
        IJointRepositoryItemsCollection<T> Create<T>(params IRepositoryItems<T>[] itemsCollections);
    }
}
