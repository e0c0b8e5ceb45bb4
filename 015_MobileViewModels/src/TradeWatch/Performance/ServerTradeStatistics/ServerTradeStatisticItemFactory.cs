/*
 * Creates ServerTradeStatisticItem rows for ServerTradeStatisticsProvider, which fills them from
 * aggregated statistics. The container supplies it through IServerTradeStatisticItemFactory, and
 * every argument passes through unchanged.
 */
using Core.Container;
using Mobile.Domain.TradeStatistics;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    [Export(typeof(IServerTradeStatisticItemFactory))]
    public class ServerTradeStatisticItemFactory : IServerTradeStatisticItemFactory
    {
        public IServerTradeStatisticItem Create(string name, decimal? all, decimal? @long, decimal? @short, TradeStatisticItemType type, string toolTip)
        {
            return new ServerTradeStatisticItem(name, all, @long, @short, type, toolTip);
        }
    }
}
