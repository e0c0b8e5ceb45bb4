/*
 * Contract for an async, cancellable check of the application version over a CId connection.
 */
using Mobile.Domain.CId;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connection.CId.Promises;

public interface ICheckApplicationVersionService
{
    Task<Application.ApplicationVersion.CheckApplicationVersionResult> CheckAsync( ICIdConnection connection, IPublicCancellationToken token );
}
