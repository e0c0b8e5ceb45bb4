using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    public interface IMarketDepthItemsCollectionViewModelFactory
    {
        /// <summary>
        /// As many rows as the deeper side has levels.
        /// </summary>
        IMarketDepthItemsCollectionViewModel Create(ISymbol symbol);

        /// <summary>
        /// Always numberOfRows rows; levels beyond them are not shown.
        /// </summary>
        IMarketDepthItemsCollectionViewModel CreateWithFixedLength(ISymbol symbol, int numberOfRows);
    }
}
