/*
 * Checks proxy status through a promise-based request sender and yields a string result,
 * cancellable via a standard CancellationToken.
 */
using Mobile.Domain.CId;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using System.Threading;

namespace Mobile.Infrastructure.Server.Connections.CId;

public interface IProxyDiagnosticService
{
    IPromise<ValuePromiseResult<string>> CheckProxyStatusAsync( IRequestAsPromiseSender connection, CancellationToken cancellationToken );
}
