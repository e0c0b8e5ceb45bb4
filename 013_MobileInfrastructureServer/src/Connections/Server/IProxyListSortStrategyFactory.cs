/*
 * Creates proxy sort strategies: one for CId connections, one per environment for server
 * connections.
 */
namespace Mobile.Infrastructure.Server.Connections.Server;

public interface IProxyListSortStrategyFactory
{
    IProxyListSortStrategy CreateCidConnectionProxySortStrategy();
    IProxyListSortStrategy CreateServerConnectionProxySortStrategy( string environment );
}
