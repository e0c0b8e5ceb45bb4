/*
 * One row of the market depth table for a symbol. The row creates its own ask part and bid part,
 * both starting hidden, and owns them: its Dispose releases both parts before its base disposal.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    public sealed class MarketDepthItemViewModel : ViewModel, IMarketDepthItemViewModel
    {
        public MarketDepthItemViewModel(ISymbol symbol)
        {
            Symbol = symbol;
            AskViewModel = new MarketDepthItemPartViewModel();
            BidViewModel = new MarketDepthItemPartViewModel();
        }

        /// <summary>
        /// The symbol whose depth the row shows; its digits format the prices.
        /// </summary>
        public ISymbol Symbol { get; }

        public IMarketDepthItemPartViewModel AskViewModel { get; }

        public IMarketDepthItemPartViewModel BidViewModel { get; }

        public override void Dispose()
        {
            AskViewModel.Dispose();
            BidViewModel.Dispose();
            base.Dispose();
        }
    }
}
