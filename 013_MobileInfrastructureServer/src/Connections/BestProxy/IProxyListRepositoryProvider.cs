/*
 * Exposes a repository of a given proxy list repository type; covariant in that type.
 */
namespace Mobile.Infrastructure.Server.Connections.BestProxy;

public interface IProxyListRepositoryProvider<out TProxyListRepository>
    where TProxyListRepository : IProxyListRepository
{
    TProxyListRepository Repository { get; }
}
