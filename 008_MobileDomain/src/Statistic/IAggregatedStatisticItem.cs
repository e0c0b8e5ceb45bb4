/*
 * One statistic split into all, long and short parts, each nullable.
 */
namespace Mobile.Domain.Statistic
{
    public interface IAggregatedStatisticItem
    {
        decimal? All { get; }
        decimal? Long { get; }
        decimal? Short { get; }
    }
}
