using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections.Sorting
{
    /// <summary>
    /// A comparer that orders null before any value; derived classes compare two values that are
    /// both present.
    /// </summary>
    public abstract class ComparerBase<T> : IComparer<T>
    {
        public int Compare(T x, T y)
        {
            if (x is null)
                return y is null ? 0 : -1;

            if (y is null)
                return 1;

            return CompareNotNullValues(x, y);
        }

        protected abstract int CompareNotNullValues(T x, T y);
    }
}
