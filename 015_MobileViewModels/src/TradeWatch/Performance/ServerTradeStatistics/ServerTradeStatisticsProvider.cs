/*
 * Maps one aggregated day statistic onto a fixed list of thirteen report rows. Each row is built
 * through the item factory with a localized name, the all, long and short values, a value type
 * that drives formatting, and a tooltip. The rows come from an iterator, so nothing is built until
 * enumeration, and each enumeration builds fresh items. Because of null-conditional access, a null
 * statistic, or a null metric inside it, yields rows whose values are all null, which the row view
 * model shows as "-".
 */
using System.Collections.Generic;
using Mobile.Domain.Statistic;
using Mobile.Domain.TradeStatistics;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public sealed class ServerTradeStatisticsProvider : IServerTradeStatisticsProvider
    {
        private readonly IServerTradeStatisticItemFactory _serverTradeStatisticItemFactory;

        public ServerTradeStatisticsProvider(IServerTradeStatisticItemFactory serverTradeStatisticItemFactory)
        {
            _serverTradeStatisticItemFactory = serverTradeStatisticItemFactory;
        }

        /// <summary>
        /// Returns the lazy sequence unchanged. A caller that enumerates more than once gets new
        /// row objects each time.
        /// </summary>
        public IEnumerable<IServerTradeStatisticItem> CreateReportStatistics(IAggregatedSymbolDayStatistic aggregatedStatistic)
        {
            return GetTradeStatisticItem(aggregatedStatistic);
        }

        /// <summary>
        /// The yield order here is the order in which the report lists the rows. Adding, removing
        /// or reordering a yield changes the displayed table directly.
        /// </summary>
        private IEnumerable<IServerTradeStatisticItem> GetTradeStatisticItem(IAggregatedSymbolDayStatistic aggregatedStatistic)
        {
            // Net profit is shown in deposit currency, using the deposit asset's digit count.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.BacktestingView_NetProfit,
                aggregatedStatistic?.NetProfit?.All,
                aggregatedStatistic?.NetProfit?.Long,
                aggregatedStatistic?.NetProfit?.Short,
                TradeStatisticItemType.DepositCurrency,
                MobileStrings.TradeStatistics_NetProfitTooltip);

            // Profit factor is typed as tradable currency, so it shows up to 8 decimals with
            // trailing zeros trimmed rather than the deposit digit count.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.BacktestingView_ProfitFactor,
                aggregatedStatistic?.ProfitFactor?.All,
                aggregatedStatistic?.ProfitFactor?.Long,
                aggregatedStatistic?.ProfitFactor?.Short,
                TradeStatisticItemType.TradableCurrency,
                MobileStrings.TradeStatistics_ProfitFactorTooltip);

            // Commission values are negated so they display as a deduction. A commission of 12.5
            // becomes -12.5, and a null stays null because unary minus is lifted over nullable
            // decimals.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.Commission,
                -aggregatedStatistic?.Commission?.All,
                -aggregatedStatistic?.Commission?.Long,
                -aggregatedStatistic?.Commission?.Short,
                TradeStatisticItemType.DepositCurrency,
                MobileStrings.TradeStatistics_CommissionTooltip);

            // Trade counts use the Integer type and show as grouped whole numbers.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.BacktestingView_TotalTrades,
                aggregatedStatistic?.TotalTrades?.All,
                aggregatedStatistic?.TotalTrades?.Long,
                aggregatedStatistic?.TotalTrades?.Short,
                TradeStatisticItemType.Integer,
                MobileStrings.TradeStatistics_TotalTradesTooltip);

            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.WinningTrades,
                aggregatedStatistic?.WinningTrades?.All,
                aggregatedStatistic?.WinningTrades?.Long,
                aggregatedStatistic?.WinningTrades?.Short, 
                TradeStatisticItemType.Integer,
                MobileStrings.TradeStatistics_WinningTradesTooltip);

            // Largest winning, largest losing and average trade amounts all use the deposit
            // currency precision.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.BacktestingView_LargestWinningTrade,
                aggregatedStatistic?.LargestWinningTrade?.All,
                aggregatedStatistic?.LargestWinningTrade?.Long, 
                aggregatedStatistic?.LargestWinningTrade?.Short,
                TradeStatisticItemType.DepositCurrency,
                MobileStrings.TradeStatistics_LargestWinningTradeTooltip);

            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.LosingTrades,
                aggregatedStatistic?.LosingTrades?.All,
                aggregatedStatistic?.LosingTrades?.Long, 
                aggregatedStatistic?.LosingTrades?.Short,
                TradeStatisticItemType.Integer,
                MobileStrings.TradeStatistics_LosingTradesTooltip);

            // The losing-trade value is passed through without negation, unlike commission.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.BacktestingView_LargestLoosingTrade,
                aggregatedStatistic?.LargestLosingTrade?.All,
                aggregatedStatistic?.LargestLosingTrade?.Long,
                aggregatedStatistic?.LargestLosingTrade?.Short,
                TradeStatisticItemType.DepositCurrency,
                MobileStrings.TradeStatistics_LargestLoosingTrade);

            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.BacktestingView_AverageTrade,
                aggregatedStatistic?.AverageTrade?.All,
                aggregatedStatistic?.AverageTrade?.Long, 
                aggregatedStatistic?.AverageTrade?.Short,
                TradeStatisticItemType.DepositCurrency,
                MobileStrings.TradeStatistics_AverageTradeTooltip);

            // Total and average pips use the Decimal type, that is, the culture's default number
            // format.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.TradeStatistic_TotalPips,
                aggregatedStatistic?.TotalPipsWon?.All,
                aggregatedStatistic?.TotalPipsWon?.Long,
                aggregatedStatistic?.TotalPipsWon?.Short,
                TradeStatisticItemType.Decimal,
                MobileStrings.ServerTradeStatisticsProvider_TotalPipsToolTip);

            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.TradeStatistic_AveragePips,
                aggregatedStatistic?.AveragePipsWonPerTrade?.All,
                aggregatedStatistic?.AveragePipsWonPerTrade?.Long,
                aggregatedStatistic?.AveragePipsWonPerTrade?.Short,
                TradeStatisticItemType.Decimal,
                MobileStrings.TradeStatisticItem_AveragePipsToolTip);

            // The duration value goes to the Timespan formatting, which builds a TimeSpan from it
            // and shows optional days followed by h:mm:ss.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.TradeStatistic_AverageTradeDuration,
                aggregatedStatistic?.AverageTradeDurationInSeconds?.All,
                aggregatedStatistic?.AverageTradeDurationInSeconds?.Long,
                aggregatedStatistic?.AverageTradeDurationInSeconds?.Short,
                TradeStatisticItemType.Timespan,
                MobileStrings.ServerTradeStatisticsProvider_AverageTradeDurationToolTip);

            // Volume uses the Money type, which puts "$ " in front of the culture number format
            // whatever the deposit currency is.
            yield return _serverTradeStatisticItemFactory.Create(
                MobileStrings.TradeStatistic_VolumeTraded,
                aggregatedStatistic?.UsdVolumeTraded?.All,
                aggregatedStatistic?.UsdVolumeTraded?.Long,
                aggregatedStatistic?.UsdVolumeTraded?.Short,
                TradeStatisticItemType.Money,
                MobileStrings.ServerTradeStatisticsProvider_TheTotalVolumeTraded);
        }
    }
}
