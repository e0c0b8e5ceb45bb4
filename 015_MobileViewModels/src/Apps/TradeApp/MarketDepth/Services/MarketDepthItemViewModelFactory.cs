/*
 * A single shared factory that returns a new row for the symbol on each call, with its ask and bid
 * parts starting hidden.
 */
using Core.Container;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services
{
    [Export(InstanceKind.Singleton, typeof(IMarketDepthItemViewModelFactory))]
    public sealed class MarketDepthItemViewModelFactory : IMarketDepthItemViewModelFactory
    {
        public IMarketDepthItemViewModel Create(ISymbol symbol)
        {
            return new MarketDepthItemViewModel(symbol);
        }
    }
}
