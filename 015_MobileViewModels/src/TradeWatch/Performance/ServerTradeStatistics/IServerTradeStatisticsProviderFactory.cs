/*
 * Supplies a statistics provider; Create takes no arguments.
 */
using Core.Container;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public interface IServerTradeStatisticsProviderFactory
    {
        IServerTradeStatisticsProvider Create();
    }
}
