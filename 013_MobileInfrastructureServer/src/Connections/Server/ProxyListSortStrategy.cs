using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.BestProxy.Quality;

namespace Mobile.Infrastructure.Server.Connections.Server;

/// <summary>
/// Orders proxies best first: ones this session already connected through, then ones without
/// recorded errors, then fewer errors, then the lower priority number. Ties keep the list order.
/// When an environment is given, proxies serving it come before the others.
/// </summary>
public sealed class ProxyListSortStrategy : IProxyListSortStrategy
{
    private readonly string _environment;
    private readonly IProxyQualityService _proxyQualityService;

    public ProxyListSortStrategy(IProxyQualityService proxyQualityService, string environment = null)
    {
        _proxyQualityService = proxyQualityService;
        _environment = environment;
    }

    public IEnumerable<IProxyInfo> Sort(IReadOnlyCollection<IProxyInfo> proxyInfos)
    {
        return proxyInfos
            .OrderBy(proxy => ServesEnvironment(proxy) ? 0 : 1)
            .ThenBy(proxy => _proxyQualityService.WasConnected(proxy) ? 0 : 1)
            .ThenBy(proxy => _proxyQualityService.HasErrors(proxy) ? 1 : 0)
            .ThenBy(proxy => proxy.ErrorsCount)
            .ThenBy(proxy => proxy.Priority)
            .ToList();
    }

    private bool ServesEnvironment(IProxyInfo proxy)
    {
        if (string.IsNullOrEmpty(_environment) || proxy.ProxyEnvironments == null)
        {
            return true;
        }

        return proxy.ProxyEnvironments.Any(environment => environment.EnvironmentName == _environment);
    }
}
