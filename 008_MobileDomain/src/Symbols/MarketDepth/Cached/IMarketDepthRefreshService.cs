/*
 * Refreshes market depth for one symbol and returns a promise of the outcome. The service reports
 * its readiness.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public interface IMarketDepthRefreshService : IReadyStatusProvider
    {
        IPromise<PromiseResult> RefreshMarketDepthFor(ISymbol symbolModel);
    }
}
