/*
 * Feeds endpoints to the trading connection: update per environment, async or with a bool result,
 * then hand out the next endpoint, record failures and successes, and reset.
 */
using Mobile.Connection.Connection;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.Server;

public interface ITradingConnectionProxyProvider
{
    Task UpdateAsync( string environment, IPublicCancellationToken publicCancellationToken );
    bool Update( string environment );
    ConnectionEndPoint GetNextEndpoint();
    void Reset();
    void MarkFailed( ConnectionEndPoint endpoint );
    void MarkConnected( ConnectionEndPoint endpoint );
}
