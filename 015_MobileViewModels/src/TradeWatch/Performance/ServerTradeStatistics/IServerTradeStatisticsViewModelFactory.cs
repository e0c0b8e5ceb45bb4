/*
 * Builds the statistics panel view model for one aggregated symbol day statistic.
 */
using Core.Container;
using Mobile.Domain.Statistic;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics;

public interface IServerTradeStatisticsViewModelFactory
{
	IServerTradeStatisticsViewModel Create(IAggregatedSymbolDayStatistic statistic);
}
