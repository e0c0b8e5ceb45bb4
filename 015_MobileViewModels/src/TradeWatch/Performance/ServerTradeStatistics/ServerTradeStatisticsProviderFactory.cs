/*
 * Gives each caller a new ServerTradeStatisticsProvider wired to the item factory it received from
 * the container. ServerTradeStatisticsViewModel calls Create once per instance, and the provider
 * holds no state beyond that factory.
 */
using Core.Container;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    [Export(typeof(IServerTradeStatisticsProviderFactory))]
    public class ServerTradeStatisticsProviderFactory : IServerTradeStatisticsProviderFactory
    {
        private readonly IServerTradeStatisticItemFactory _serverTradeStatisticItemFactory;

        public ServerTradeStatisticsProviderFactory(IServerTradeStatisticItemFactory serverTradeStatisticItemFactory)
        {
            _serverTradeStatisticItemFactory = serverTradeStatisticItemFactory;
        }

        public IServerTradeStatisticsProvider Create()
        {
            return new ServerTradeStatisticsProvider(_serverTradeStatisticItemFactory);
        }
    }
}
