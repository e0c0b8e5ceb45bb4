/*
 * Produces a sorted, disposable view over a source collection, ordered by the supplied comparer.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections.Sorting
{
    public interface ISortedRepositoryItemsCollectionFactory
    {
        ISortedRepositoryItemsCollection<T> Create<T>(IRepositoryItems<T> sourceItems, IComparer<T> comparer);
    }
}
