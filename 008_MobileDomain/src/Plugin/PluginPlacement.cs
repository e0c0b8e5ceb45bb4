/*
 * Three placements valued 0, 1 and 2, plus aliases that share those values.
 */
namespace Mobile.Domain.Plugin
{
    public enum PluginPlacement
    {
        TradeAppBottomSheet,
        SymbolOverviewBottomSheet,
        SymbolOverviewEmbedded,
        /// <summary>
        /// BottomSheet, SymbolOverview and MarketWatchSymbolBottomSheet all equal 1, so ToString
        /// may print another name for the same value.
        /// </summary>
        BottomSheet = SymbolOverviewBottomSheet,
        SymbolOverview = SymbolOverviewBottomSheet,
        MarketOverviewWatchlist = TradeAppBottomSheet,
        MarketWatchSymbolBottomSheet = SymbolOverviewBottomSheet,
        MarketWatchSymbolEdgeButtonBadge = SymbolOverviewEmbedded,
        TradeTabBottomSheet = TradeAppBottomSheet
    }
}
