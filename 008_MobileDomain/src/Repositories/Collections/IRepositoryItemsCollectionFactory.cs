/*
 * Creates mutable observable collections, either empty or seeded from an existing sequence.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections
{
    public interface IRepositoryItemsCollectionFactory
    {
        IRepositoryItemsCollection<T> Create<T>();
        IRepositoryItemsCollection<T> Create<T>(IEnumerable<T> items);
    }
}
