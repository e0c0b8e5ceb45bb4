using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Statistic;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public class ServerTradeStatisticsViewModel : ViewModel, IServerTradeStatisticsViewModel
    {
        public ServerTradeStatisticsViewModel(IAggregatedSymbolDayStatistic statistic,
                                              IServerTradeStatisticsProviderFactory serverTradeStatisticsProviderFactory,
                                              IServerTradeStatisticItemViewModelFactory serverTradeStatisticItemViewModelFactory)
        {
            var tradeStatisticItems = serverTradeStatisticsProviderFactory.Create()
                                                                          .CreateReportStatistics(statistic);

            // Select is lazy, so each enumeration of Items re-runs the provider and creates new
            // row view models. The null check only guards the provider result.
            Items = tradeStatisticItems?.Select(serverTradeStatisticItemViewModelFactory.Create);
        }

        public IEnumerable<IServerTradeStatisticItemViewModel> Items { get; }
    }
}
