using System;

namespace Mobile.Domain.Repositories.Collections.Sorting
{
    /// <summary>
    /// A comparer that hands the comparison to a delegate.
    /// </summary>
    public sealed class ItemsRelayComparer<T> : IItemsComparer<T>
    {
        private readonly Func<T, T, int> _compare;

        public ItemsRelayComparer(Func<T, T, int> compare)
        {
            _compare = compare ?? throw new ArgumentNullException(nameof(compare));
        }

        public int Compare(T x, T y) => _compare(x, y);
    }
}
