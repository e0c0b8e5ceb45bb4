/*
 * Exposes the market depth refresh entry point, with a ready-status base built over the depth
 * subscription manager and repository. Each RefreshMarketDepthFor call asks the injected factory
 * for a new promise for that symbol, and the class keeps no per-symbol state of its own.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.MarketDepth.Cached;

namespace Mobile.Domain.Symbols.MarketDepth
{
    [Export(InstanceKind.SingleInstancePerContext, typeof(IMarketDepthRefreshService))]
    public class MarketDepthRefreshService : ReadyStatusWrapper, IMarketDepthRefreshService
    {
        private readonly Func<ISymbol, IRefreshSymbolMarketDepthPromise> _refreshMarketDepthPromiseFactory;

        public MarketDepthRefreshService(
            IMarketDepthSubscriptionManager marketDepthSubscriptionManager,
            IMarketDepthRepository marketDepthRepository,
            Func<ISymbol, IRefreshSymbolMarketDepthPromise> refreshMarketDepthPromiseFactory
        ) : base (marketDepthSubscriptionManager, marketDepthRepository) {
            _refreshMarketDepthPromiseFactory = refreshMarketDepthPromiseFactory;
        }

        public IPromise<PromiseResult> RefreshMarketDepthFor(ISymbol symbolModel) => _refreshMarketDepthPromiseFactory(symbolModel);
    }
}
