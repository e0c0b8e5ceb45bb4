/*
 * Wraps a net-worth range and derives its score from the value instead of taking a fixed one.
 * Unlike the other wrappers, the constructor is public, so any enum value can be wrapped. Equality
 * compares Value, so separate instances with the same range match.
 */
namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class TotalEstimatedNetWorth : ITotalEstimatedNetWorth
    {
        public static readonly TotalEstimatedNetWorth NotSpecified = new(null, isBlank: true);

        public TotalEstimatedNetWorth(Enums.TotalEstimatedNetWorth? totalEstimatedNetWorth, bool isBlank = false)
        {
            this.Value = totalEstimatedNetWorth;
            this.IsBlank = isBlank;
            this.Score = GetScore(totalEstimatedNetWorth);
        }

        public Enums.TotalEstimatedNetWorth? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }

        /// <summary>
        /// Range2 gives 2, Range3 gives 3 and Range4 gives 5; null and every other range fall
        /// through to 0, so new TotalEstimatedNetWorth(Range4).Score is 5.
        /// </summary>
        private static int GetScore(Enums.TotalEstimatedNetWorth? totalEstimatedNetWorth)
        {
            if (totalEstimatedNetWorth != null)
            {
                switch (totalEstimatedNetWorth.Value)
                {
                    case Enums.TotalEstimatedNetWorth.Range2: return 2;
                    case Enums.TotalEstimatedNetWorth.Range3: return 3;
                    case Enums.TotalEstimatedNetWorth.Range4: return 5;
                }
            }

            return 0;
        }

        public override bool Equals(object obj)
        {
            return obj is TotalEstimatedNetWorth other && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value?.GetHashCode() ?? 0;
        }
    }
}
