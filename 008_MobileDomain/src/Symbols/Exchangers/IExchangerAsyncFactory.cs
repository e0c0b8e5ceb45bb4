/*
 * Creates an exchanger between two assets asynchronously and returns a promise. The nullable
 * cancellation token defaults to null, and the factory reports its readiness.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using System.Threading;

namespace Mobile.Domain.Symbols.Exchangers
{
    public interface IExchangerAsyncFactory : IReadyStatusProvider
    {
        IPromise<CreateExchangerResult> CreateExchangerAsync(IAsset from, IAsset to, CancellationToken? cancellationToken = default);
    }
}
