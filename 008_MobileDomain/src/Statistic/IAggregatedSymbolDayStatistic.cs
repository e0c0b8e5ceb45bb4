/*
 * Per-symbol day statistics, each metric given as an all, long and short triple. The metrics cover
 * profit, profit factor, commission, drawdown, trade counts, extremes, averages, pips, duration in
 * seconds and USD volume.
 */
namespace Mobile.Domain.Statistic
{
    /// <summary>
    /// Counts such as TotalTrades are decimals here through the shared item type, so convert them
    /// when an integer is needed.
    /// </summary>
    public interface IAggregatedSymbolDayStatistic
    {
        IAggregatedStatisticItem NetProfit { get; }
        IAggregatedStatisticItem ProfitFactor { get; }
        IAggregatedStatisticItem Commission { get; }
        IAggregatedStatisticItem MaxBalanceDrawdown { get; }
        IAggregatedStatisticItem TotalTrades { get; }
        IAggregatedStatisticItem WinningTrades { get; }
        IAggregatedStatisticItem LargestWinningTrade { get; }
        IAggregatedStatisticItem LosingTrades { get; }
        IAggregatedStatisticItem LargestLosingTrade { get; }
        IAggregatedStatisticItem AverageTrade { get; }
        IAggregatedStatisticItem TotalPipsWon { get; }
        IAggregatedStatisticItem AveragePipsWonPerTrade { get; }
        IAggregatedStatisticItem AverageTradeDurationInSeconds { get; }
        IAggregatedStatisticItem UsdVolumeTraded { get; }
    }
}
