/*
 * Values run from None 0 to TwoSizes 5. Order equals CreateOrder 4, MarketRegular equals
 * QuickTradePanel 3, and lowercase none equals None 0.
 */
namespace Mobile.Domain.Sizes
{
    public enum DefaultOrderSizeGroup
    {
        None,
        Autochartist,
        TradingCentral,
        QuickTradePanel,
        CreateOrder,
        TwoSizes,

        Order = CreateOrder,
        none = None,
        MarketRegular = QuickTradePanel
    }
}
