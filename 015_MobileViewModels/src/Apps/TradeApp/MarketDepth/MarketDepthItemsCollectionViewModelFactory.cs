using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    [Export(InstanceKind.Singleton, typeof(IMarketDepthItemsCollectionViewModelFactory))]
    public sealed class MarketDepthItemsCollectionViewModelFactory : IMarketDepthItemsCollectionViewModelFactory
    {
        private readonly IMarketDepthRepository _marketDepthRepository;
        private readonly IMarketDepthCollectionSizeAdjustService _sizeAdjustService;
        private readonly IMarketDepthCollectionUpdateService _updateService;

        public MarketDepthItemsCollectionViewModelFactory(
            IMarketDepthRepository marketDepthRepository,
            IMarketDepthCollectionSizeAdjustService sizeAdjustService,
            IMarketDepthCollectionUpdateService updateService)
        {
            _marketDepthRepository = marketDepthRepository;
            _sizeAdjustService = sizeAdjustService;
            _updateService = updateService;
        }

        public IMarketDepthItemsCollectionViewModel Create(ISymbol symbol)
        {
            return new MarketDepthItemsCollectionViewModel(symbol, null, _marketDepthRepository, _sizeAdjustService, _updateService);
        }

        public IMarketDepthItemsCollectionViewModel CreateWithFixedLength(ISymbol symbol, int numberOfRows)
        {
            return new MarketDepthItemsCollectionViewModel(symbol, numberOfRows, _marketDepthRepository, _sizeAdjustService, _updateService);
        }
    }
}
