/*
 * Holds one statistic as three nullable decimals, one over all trades and one each for long and
 * short trades.
 */
namespace Mobile.Domain.Statistic
{
    public class AggregatedStatisticItem : IAggregatedStatisticItem
    {
        public AggregatedStatisticItem(decimal? all, decimal? @long, decimal? @short)
        {
            All = all;
            Long = @long;
            Short = @short;
        }

        public decimal? All { get; }
        public decimal? Long { get; }
        public decimal? Short { get; }
    }
}
