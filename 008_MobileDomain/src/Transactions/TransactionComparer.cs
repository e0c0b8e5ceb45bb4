/*
 * Treats transactions as equal when their Id values are equal, and hashes by Id so that set and
 * dictionary lookups agree. A null on either side compares unequal.
 */
using Mobile.Domain.Trade;

namespace Mobile.Domain.Transactions
{
    public class TransactionComparer : IEqualityComparer<ITransaction>
    {
        public bool Equals(ITransaction? x, ITransaction? y)
        {
            if (x == null)
                return false;

            if (y == null)
                return false;

            if (ReferenceEquals(x, y))
                return true;

            return x.Id == y.Id;
        }

        public int GetHashCode(ITransaction obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
