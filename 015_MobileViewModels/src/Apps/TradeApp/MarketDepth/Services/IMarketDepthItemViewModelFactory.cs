/*
 * Creates one market depth row view model for a symbol.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services
{
    public interface IMarketDepthItemViewModelFactory
    {
        IMarketDepthItemViewModel Create(ISymbol symbol);
    }
}
