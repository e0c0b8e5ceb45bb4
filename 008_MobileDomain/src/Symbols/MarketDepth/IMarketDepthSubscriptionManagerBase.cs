/*
 * Subscribes to market depth for a symbol and returns an ISubscription. The manager reports its
 * readiness.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IMarketDepthSubscriptionManagerBase : IReadyStatusProvider
    {
        ISubscription Subscribe(ISymbol symbolModel);
    }
}
