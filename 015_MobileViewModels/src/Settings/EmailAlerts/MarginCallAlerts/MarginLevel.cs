/*
 * Pairs a decimal margin level with a display hint. Equality and hashing use only Level, so two
 * instances with the same level but different hints are equal. ToString shows only the level.
 */
namespace Mobile.ViewModels.Settings.EmailAlerts.MarginCallAlerts
{
    public class MarginLevel
    {
        public MarginLevel(decimal level, string hint)
        {
            Level = level;
            Hint = hint;
        }

        public decimal Level { get; }

        public string Hint { get; }

        public override string ToString()
        {
            return $"{Level}";
        }

        private bool Equals(MarginLevel other)
        {
            // Decimal equality ignores trailing zeros, so 50m and 50.0m are equal and hash alike.
            // ToString still prints them differently, as "50" and "50.0".
            return Level == other.Level;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            return Equals((MarginLevel)obj);
        }

        public override int GetHashCode()
        {
            return Level.GetHashCode();
        }

        public static bool operator ==(MarginLevel first, MarginLevel second)
        {
            return Equals(first, second);
        }

        public static bool operator !=(MarginLevel first, MarginLevel second)
        {
            return !(first == second);
        }
    }
}
