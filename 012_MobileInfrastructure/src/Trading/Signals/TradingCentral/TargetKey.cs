/*
 * Immutable key pairing a symbol alias with a target term, with value equality, so two instances
 * holding the same alias and term compare equal and hash alike.
 */
using Mobile.Domain.Trading.Signals;

namespace Mobile.Infrastructure.Trading.Signals.TradingCentral
{
    public class TargetKey
    {
        public TargetKey(string symbolAlias, TargetTerm targetTerm)
        {
            SymbolAlias = symbolAlias;
            TargetTerm = targetTerm;
        }

        public string SymbolAlias { get; }
        public TargetTerm TargetTerm { get; }

        private bool Equals(TargetKey other)
        {
            return string.Equals(SymbolAlias, other.SymbolAlias) && TargetTerm == other.TargetTerm;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact runtime type must match, so a subclass instance never equals a base
            // instance.
            return obj.GetType() == GetType() && Equals((TargetKey) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null alias hashes as 0, and unchecked lets the multiply by 397 wrap instead of
                // throwing in a checked context.
                return ((SymbolAlias != null ? SymbolAlias.GetHashCode() : 0) * 397) ^ (int) TargetTerm;
            }
        }
    }
}
