/*
 * Disposable sorted view in which re-sorting is requested for a single item.
 */
using System;

namespace Mobile.Domain.Repositories.Collections.Sorting
{
    public interface ISortedRepositoryItemsCollection<T> : IRepositoryItems<T>, IDisposable
    {
        void UpdateSorting(T item);
    }
}
