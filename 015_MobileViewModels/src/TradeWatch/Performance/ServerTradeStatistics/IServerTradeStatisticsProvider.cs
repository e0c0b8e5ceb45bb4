/*
 * Builds the sequence of report statistic items from one IAggregatedSymbolDayStatistic.
 */
using System.Collections.Generic;
using Mobile.Domain.Statistic;
using Mobile.Domain.TradeStatistics;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public interface IServerTradeStatisticsProvider
    {
        IEnumerable<IServerTradeStatisticItem> CreateReportStatistics(IAggregatedSymbolDayStatistic aggregatedStatistic);
    }
}
