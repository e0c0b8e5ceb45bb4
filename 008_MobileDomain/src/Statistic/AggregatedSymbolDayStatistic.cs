/*
 * Holds one symbol's aggregated day statistics as fourteen read-only items. Each item carries all,
 * long and short values. Everything is set once in the constructor and only exposed afterwards.
 */
namespace Mobile.Domain.Statistic
{
    public class AggregatedSymbolDayStatistic : IAggregatedSymbolDayStatistic
    {
        /// <summary>
        /// All fourteen parameters share the type IAggregatedStatisticItem, so the compiler cannot
        /// catch swapped positional arguments. Callers must keep this exact order or use named
        /// arguments.
        /// </summary>
        public AggregatedSymbolDayStatistic(
            IAggregatedStatisticItem netProfit,
            IAggregatedStatisticItem profitFactor,
            IAggregatedStatisticItem commission,
            IAggregatedStatisticItem maxBalanceDrawdown,
            IAggregatedStatisticItem totalTrades,
            IAggregatedStatisticItem winningTrades,
            IAggregatedStatisticItem largestWinningTrade,
            IAggregatedStatisticItem losingTrades,
            IAggregatedStatisticItem largestLosingTrade,
            IAggregatedStatisticItem averageTrade,
            IAggregatedStatisticItem totalPipsWon,
            IAggregatedStatisticItem averagePipsWonPerTrade,
            IAggregatedStatisticItem averageTradeDurationInSeconds,
            IAggregatedStatisticItem usdVolumeTraded)
        {
            // The assignments follow a different order from the parameters. Each one still pairs a
            // parameter with the property of the same name, so reordering these lines changes
            // nothing.
            AverageTradeDurationInSeconds = averageTradeDurationInSeconds;
            AverageTrade = averageTrade;
            NetProfit = netProfit;
            ProfitFactor = profitFactor;
            Commission = commission;
            MaxBalanceDrawdown = maxBalanceDrawdown;
            TotalTrades = totalTrades;
            WinningTrades = winningTrades;
            LargestWinningTrade = largestWinningTrade;
            LosingTrades = losingTrades;
            LargestLosingTrade = largestLosingTrade;
            TotalPipsWon = totalPipsWon;
            AveragePipsWonPerTrade = averagePipsWonPerTrade;
            UsdVolumeTraded = usdVolumeTraded;
        }

        /// <summary>
        /// No argument is null-checked, so any of these properties can be null if a caller passes
        /// null.
        /// </summary>
        public IAggregatedStatisticItem NetProfit { get; }
        public IAggregatedStatisticItem ProfitFactor { get; }
        public IAggregatedStatisticItem Commission { get; }
        public IAggregatedStatisticItem MaxBalanceDrawdown { get; }
        public IAggregatedStatisticItem TotalTrades { get; }
        public IAggregatedStatisticItem WinningTrades { get; }
        public IAggregatedStatisticItem LargestWinningTrade { get; }
        public IAggregatedStatisticItem LosingTrades { get; }
        public IAggregatedStatisticItem LargestLosingTrade { get; }
        public IAggregatedStatisticItem AverageTrade { get; }
        public IAggregatedStatisticItem TotalPipsWon { get; }
        public IAggregatedStatisticItem AveragePipsWonPerTrade { get; }
        public IAggregatedStatisticItem AverageTradeDurationInSeconds { get; }
        public IAggregatedStatisticItem UsdVolumeTraded { get; }
    }
}
