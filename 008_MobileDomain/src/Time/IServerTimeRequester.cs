/*
 * Requests the server time asynchronously with cancellation support; the result is nullable, so
 * callers must handle an absent time.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
namespace Mobile.Domain.Time;

public interface IServerTimeRequester : IReadyStatusProvider
{
    Task<DateTime?> SendRequestAsync(IPublicCancellationToken publicCancellationToken);
}
