using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    /// <summary>
    /// Completes once both sides of the symbol's market depth have been updated, or fails.
    /// </summary>
    public interface IRefreshSymbolMarketDepthPromise : IPromise<PromiseResult>
    {
    }
}
