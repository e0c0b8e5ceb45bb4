/*
 * Tracks per-proxy quality through error marks, connected marks and queries over them, plus Clear
 * to reset tracked state.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Quality;

public interface IProxyQualityService
{
    void Clear();
    void AddError( IProxyInfo proxyInfo );
    void MarkConnected( IProxyInfo proxyInfo );
    bool HasAnyConnectedProxy();
    bool WasConnected( IProxyInfo proxyInfo );
    bool HasErrors( IProxyInfo proxyInfo );
}
