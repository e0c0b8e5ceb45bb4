/*
 * Creates asset exchangers asynchronously and returns a promise. Unlike the factory, it takes no
 * cancellation token, and it reports its readiness.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Exchangers
{
    public interface IExchangerAsyncManager : IReadyStatusProvider
    {
        IPromise<CreateExchangerResult> CreateExchangerAsync(IAsset from, IAsset to);
    }
}
