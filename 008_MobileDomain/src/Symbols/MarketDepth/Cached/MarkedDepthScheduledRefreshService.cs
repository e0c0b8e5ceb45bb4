using System;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    /// <summary>
    /// Refreshes the depth of the added symbols one after another, in passes of the refresh loop: each
    /// refresh subscribes to the live depth until both sides have come in (or it fails), then the loop
    /// moves on. Ready while the refresh service is; a drop in readiness empties the loop.
    /// </summary>
    [Export(InstanceKind.SingleInstancePerContext, typeof(IMarkedDepthScheduledRefreshService))]
    public class MarkedDepthScheduledRefreshService : ReadyStatusWrapper, IMarkedDepthScheduledRefreshService
    {
        private readonly IMarketDepthRefreshService _marketDepthRefreshService;
        private readonly IRefreshMarketDepthLoop _refreshMarketDepthLoop;

        public MarkedDepthScheduledRefreshService(
            IMarketDepthRefreshService marketDepthRefreshService,
            IRefreshMarketDepthLoop refreshMarketDepthLoop
        ) : base(marketDepthRefreshService) {
            _marketDepthRefreshService = marketDepthRefreshService;
            _refreshMarketDepthLoop    = refreshMarketDepthLoop;

            _refreshMarketDepthLoop.RefreshSymbolModel += OnRefreshSymbolModel;
            NotReady += OnNotReady;
        }

        public void AddSymbol(ISymbol symbolModel) => _refreshMarketDepthLoop.AddSymbol(symbolModel);

        public void RemoveSymbol(ISymbol symbolModel) => _refreshMarketDepthLoop.RemoveSymbol(symbolModel);

        private void OnRefreshSymbolModel(ISymbol symbolModel)
        {
            // Success or failure, the loop goes on to the next symbol.
            _marketDepthRefreshService.RefreshMarketDepthFor(symbolModel).OnCompleted(_ => _refreshMarketDepthLoop.TryMoveNext());
        }

        private void OnNotReady() => _refreshMarketDepthLoop.Clear();

        public override void Dispose()
        {
            NotReady -= OnNotReady;
            _refreshMarketDepthLoop.RefreshSymbolModel -= OnRefreshSymbolModel;
            _refreshMarketDepthLoop.Dispose();
            base.Dispose();
        }
    }
}
