/*
 * Builds depth row collections for a symbol, giving each the same repository, size and update
 * services and UI thread dispatcher that this factory received. Create lets the row count follow
 * the deeper side of the depth. CreateWithFixedLength pins it to the given number; for example, 10
 * rows are kept even when only 3 price levels exist.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    /// <summary>
    /// Registered as a singleton, so the services it captures are shared by every collection it
    /// creates.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IMarketDepthItemsCollectionViewModelFactory))]
    public sealed class MarketDepthItemsCollectionViewModelFactory : IMarketDepthItemsCollectionViewModelFactory
    {
        private readonly IMarketDepthRepository _marketDepthRepository;
        private readonly IMarketDepthCollectionSizeAdjustService _sizeAdjustService;
        private readonly IMarketDepthCollectionUpdateService _updateService;
        private readonly IUIThreadDispatcher _uiThreadDispatcher;

        public MarketDepthItemsCollectionViewModelFactory(
            IMarketDepthRepository marketDepthRepository,
            IMarketDepthCollectionSizeAdjustService sizeAdjustService,
            IMarketDepthCollectionUpdateService updateService,
            IUIThreadDispatcher uiThreadDispatcher)
        {
            _marketDepthRepository = marketDepthRepository;
            _sizeAdjustService = sizeAdjustService;
            _updateService = updateService;
            _uiThreadDispatcher = uiThreadDispatcher;
        }

        public IMarketDepthItemsCollectionViewModel Create(ISymbol symbol)
        {
            return new MarketDepthItemsCollectionViewModel(symbol, null, _marketDepthRepository, _sizeAdjustService, _updateService, _uiThreadDispatcher);
        }

        public IMarketDepthItemsCollectionViewModel CreateWithFixedLength(ISymbol symbol, int numberOfRows)
        {
            return new MarketDepthItemsCollectionViewModel(symbol, numberOfRows, _marketDepthRepository, _sizeAdjustService, _updateService, _uiThreadDispatcher);
        }
    }
}
