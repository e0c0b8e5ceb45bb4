/*
 * Extends the proxy list repository with a cancellable async build of the best proxy sequence for
 * CId.
 */
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Domain.Connection;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.CId;

public interface ICIdProxyListRepository : IProxyListRepository
{
    Task<IEnumerable<IProxyInfo>> CreateBestProxySequenceAsync( IPublicCancellationToken publicCancellationToken );
}
