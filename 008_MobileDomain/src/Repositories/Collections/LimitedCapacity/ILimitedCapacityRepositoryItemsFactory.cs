/*
 * Takes a source collection, an int capacity and an order comparer, and returns a disposable view
 * that can be re-sorted on request.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections.LimitedCapacity
{
    public interface ILimitedCapacityRepositoryItemsFactory
    {
        ILimitedCapacityRepositoryItems<T> Create<T>(IRepositoryItems<T> sourceCollection, int capacity,
            IComparer<T> orderComparer);
    }
}
