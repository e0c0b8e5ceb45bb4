/*
 * Mutable counterpart of the observable items view, with single and batch add and remove, clear,
 * index access and containment. T is invariant here because items flow both in and out.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections
{
    public interface IRepositoryItemsCollection<T> : IRepositoryItems<T> // Inherits IEnumerable<T>
    {
        void AddRange(IEnumerable<T> items);
        void RemoveRange(IEnumerable<T> items);

        int IndexOf(T item);
        T GetByIndex(int index);

        void Clear();
        void Add(T item);
        void Remove(T item);
        bool Contains(T item);
    }
}
