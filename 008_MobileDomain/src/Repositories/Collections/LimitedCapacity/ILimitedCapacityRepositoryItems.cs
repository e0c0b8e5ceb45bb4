/*
 * Disposable observable view with an explicit call to re-sort its items.
 */
using System;

namespace Mobile.Domain.Repositories.Collections.LimitedCapacity
{
    public interface ILimitedCapacityRepositoryItems<out T> : IRepositoryItems<T>, IDisposable
    {
        void UpdateSorting();
    }
}
