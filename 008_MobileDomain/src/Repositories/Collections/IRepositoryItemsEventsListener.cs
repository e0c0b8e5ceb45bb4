/*
 * Listener-object form of the clear, add and remove events, receiving batches as read-only
 * collections.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections
{
    public interface IRepositoryItemsEventsListener<in T>
    {
        void OnCollectionCleared();
        void OnItemsAdded(IReadOnlyCollection<T> items);
        void OnItemsRemoved(IReadOnlyCollection<T> items);
    }
}
