/*
 * View-model collection that can be sorted on demand with an optional reset, given a new comparer
 * and re-sorted, or refreshed.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections.Sorting
{
    public interface ISortedViewModelCollection<out T> : IViewModelCollection<T>, IEnumerable<T>
    {
        void Sort(bool reset = false);
        void SetComparerAndSort(IItemsComparer<T> newComparer);
        void Refresh();
    }
}
