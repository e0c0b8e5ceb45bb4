using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Connection.Connection;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.BestProxy.Quality;

namespace Mobile.Infrastructure.Server.Connections.Server;

/// <summary>
/// The trading proxies of one environment (demo, live, ...) in best-first order, handed out one
/// by one as end points on the build's trading WebSocket port. A proxy that fails or connects is
/// reported to the proxy quality service, which the next ordering takes into account.
/// </summary>
[Export(InstanceKind.Single, typeof(ITradingConnectionProxyProvider))]
public class TradingConnectionProxyProvider : ITradingConnectionProxyProvider
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IProxyQualityService _proxyQualityService;
    private readonly IServerProxyListRepository _proxyListRepository;
    private readonly Dictionary<ConnectionEndPoint, IProxyInfo> _proxiesByEndPoint = new();
    private IReadOnlyList<IProxyInfo> _sequence = [];
    private int _next;

    public TradingConnectionProxyProvider(IServerProxyListRepository proxyListRepository, IProxyQualityService proxyQualityService, IBuildConfiguration buildConfiguration)
    {
        _proxyListRepository = proxyListRepository;
        _proxyQualityService = proxyQualityService;
        _buildConfiguration = buildConfiguration;
    }

    /// <summary>
    /// Waits for the proxy list when it is not there yet.
    /// </summary>
    public async Task UpdateAsync(string environment, IPublicCancellationToken publicCancellationToken)
    {
        SetSequence(await _proxyListRepository.CreateBestProxySequenceAsync(environment, publicCancellationToken));
    }

    /// <summary>
    /// False, with nothing changed, while the proxy list is not loaded yet; then UpdateAsync waits
    /// for it.
    /// </summary>
    public bool Update(string environment)
    {
        if (!_proxyListRepository.IsInitialized)
        {
            return false;
        }

        SetSequence(_proxyListRepository.CreateBestProxySequence(environment));
        return _sequence.Count > 0;
    }

    /// <summary>
    /// Null once every proxy of the sequence has been handed out.
    /// </summary>
    public ConnectionEndPoint GetNextEndpoint()
    {
        if (_next >= _sequence.Count)
        {
            return null;
        }

        var proxy = _sequence[_next++];
        var endPoint = ConnectionEndPoint.FromProxy(proxy, _buildConfiguration.ServerWebSocketPort);
        _proxiesByEndPoint[endPoint] = proxy;
        return endPoint;
    }

    /// <summary>
    /// Starts the sequence again from its best proxy.
    /// </summary>
    public void Reset()
    {
        _next = 0;
    }

    public void MarkFailed(ConnectionEndPoint endpoint)
    {
        if (endpoint != null && _proxiesByEndPoint.TryGetValue(endpoint, out var proxy))
        {
            _proxyQualityService.AddError(proxy);
        }
    }

    public void MarkConnected(ConnectionEndPoint endpoint)
    {
        if (endpoint != null && _proxiesByEndPoint.TryGetValue(endpoint, out var proxy))
        {
            _proxyQualityService.MarkConnected(proxy);
        }
    }

    private void SetSequence(IEnumerable<IProxyInfo> proxies)
    {
        _sequence = proxies?.ToList() ?? [];
        _next = 0;
    }
}
