/*
 * Makes proxy list sort strategies that all share the one injected proxy quality service; only the
 * server-connection strategy is also given an environment.
 */
using Mobile.Infrastructure.Server.Connections.BestProxy.Quality;

namespace Mobile.Infrastructure.Server.Connections.Server;

[Export(typeof(IProxyListSortStrategyFactory))]
public sealed class ProxyListSortStrategyFactory : IProxyListSortStrategyFactory
{
    private readonly IProxyQualityService _proxyQualityService;

    public ProxyListSortStrategyFactory(IProxyQualityService proxyQualityService)
    {
        _proxyQualityService = proxyQualityService;
    }

    public IProxyListSortStrategy CreateCidConnectionProxySortStrategy()
    {
        return new ProxyListSortStrategy(_proxyQualityService);
    }

    /// <summary>
    /// The environment is passed through unchanged; the CId strategy gets none.
    /// </summary>
    public IProxyListSortStrategy CreateServerConnectionProxySortStrategy(string environment)
    {
        return new ProxyListSortStrategy(_proxyQualityService, environment);
    }
}
