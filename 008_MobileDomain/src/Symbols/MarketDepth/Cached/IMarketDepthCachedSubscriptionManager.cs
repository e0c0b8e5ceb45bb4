/*
 * Hands out a market depth subscription for a symbol and reports readiness through the extended
 * ready-status contract.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public interface IMarketDepthCachedSubscriptionManager : IReadyStatusProviderExtended
    {
        ISubscription Subscribe(ISymbol symbolModel);
    }
}
