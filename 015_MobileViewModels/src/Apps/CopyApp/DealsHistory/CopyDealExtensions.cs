/*
 * Derives a copy deal's directions: the closing direction is the deal's own trade side, and the
 * opening direction is the opposite side.
 */
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory;

public static class CopyDealExtensions
{
    public static TradeSide GetOpeningDirection(this ICopyDeal deal)
    {
        // A Buy deal yields Sell and any other side yields Buy, so the opening direction is always
        // opposite to the closing one.
        return deal.TradeSide == TradeSide.Buy ? TradeSide.Sell : TradeSide.Buy;
    }

    public static TradeSide GetClosingDirection(this ICopyDeal deal)
    {
        return deal.TradeSide;
    }
}
