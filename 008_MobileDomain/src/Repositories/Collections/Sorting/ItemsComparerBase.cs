namespace Mobile.Domain.Repositories.Collections.Sorting
{
    /// <summary>
    /// Handles nulls (equal to each other, before any value) so derived comparers only compare
    /// two present values.
    /// </summary>
    public abstract class ItemsComparerBase<T> : IItemsComparer<T>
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
