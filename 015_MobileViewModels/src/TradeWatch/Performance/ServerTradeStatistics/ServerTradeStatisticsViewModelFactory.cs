/*
 * Exported factory that builds a server trade statistics view model for each aggregated symbol-day
 * statistic, handing every one the same two injected factories.
 */
using Core.Container;
using Mobile.Domain.Statistic;
using Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics;

[Export(typeof(IServerTradeStatisticsViewModelFactory))]
public class ServerTradeStatisticsViewModelFactory : IServerTradeStatisticsViewModelFactory
{
	/// <summary>
	/// Never called here; only passed on, as the same instance, to each view model this factory
	/// creates.
	/// </summary>
	private readonly IServerTradeStatisticsProviderFactory _serverTradeStatisticsProviderFactory;

	private readonly IServerTradeStatisticItemViewModelFactory _tradeStatisticItemViewModelFactory;

	public ServerTradeStatisticsViewModelFactory(IServerTradeStatisticsProviderFactory serverTradeStatisticsProviderFactory, IServerTradeStatisticItemViewModelFactory tradeStatisticItemViewModelFactory)
	{
		_serverTradeStatisticsProviderFactory = serverTradeStatisticsProviderFactory;
		_tradeStatisticItemViewModelFactory = tradeStatisticItemViewModelFactory;
	}

	/// <summary>
	/// Builds a new instance on every call, even for the same statistic; nothing is cached here.
	/// </summary>
	public IServerTradeStatisticsViewModel Create(IAggregatedSymbolDayStatistic statistic)
	{
		return new ServerTradeStatisticsViewModel(statistic, _serverTradeStatisticsProviderFactory, _tradeStatisticItemViewModelFactory);
	}
}
