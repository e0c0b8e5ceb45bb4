/*
 * Starts a CId connection as a promise, or awaits it with a timeout as a ConnectionResult.
 */
using Mobile.Domain.CId;
using Mobile.Domain.Promises;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.CId;

public interface ICIdConnectPromiseFactory
{
    IPromise<PromiseResult> Create( ICIdConnection connection, IPublicCancellationToken publicCancellationToken );

    Task<ConnectionResult> ConnectWith120SecondsTimeout( ICIdConnection connection, IPublicCancellationToken token );
}

public enum ConnectionResult
{
    Connected,
    Timeout,
    OtherError,
    /// <summary>
    /// The explicit 3 continues the implicit sequence 0 to 2, so the values stay contiguous.
    /// </summary>
    ConnectionCanceled = 3,
}
