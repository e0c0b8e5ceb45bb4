/*
 * Builds the statistic rows for one aggregated statistic. A new provider maps the statistic to row
 * data, and the item view model factory wraps each row. The class is registered as transient under
 * the copy-trade statistic interface.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Statistic;
using Mobile.ViewModels.Apps.CopyApp.TradeStatistics;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    [Export(InstanceKind.Transient, typeof(ICopyTradeStatisticViewModel))]
    public class ServerTradeStatisticsViewModel : ViewModel, IServerTradeStatisticsViewModel, ICopyTradeStatisticViewModel
    {
        public ServerTradeStatisticsViewModel(IAggregatedSymbolDayStatistic statistic,
                                              IServerTradeStatisticsProviderFactory serverTradeStatisticsProviderFactory,
                                              IServerTradeStatisticItemViewModelFactory serverTradeStatisticItemViewModelFactory)
        {
            var tradeStatisticItems = serverTradeStatisticsProviderFactory.Create()
                                                                          .CreateReportStatistics(statistic);

            // Select is deferred, so each enumeration of Items reruns the provider iterator and
            // creates new row view models. Items is null only if the provider returns null.
            Items = tradeStatisticItems?.Select(serverTradeStatisticItemViewModelFactory.Create);
        }

        public IEnumerable<IServerTradeStatisticItemViewModel> Items { get; }
    }
}
