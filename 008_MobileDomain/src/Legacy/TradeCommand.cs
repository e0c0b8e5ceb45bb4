namespace Mobile.Domain.Legacy;

public enum TradeCommand
{
    /// <summary>
    /// Buy and sell alternate: even values buy, odd values sell.
    /// </summary>
    Buy = 0,
    Sell = 1,
    BuyLimit = 2,
    SellLimit = 3,
    BuyStop = 4,
    SellStop = 5,
    BuyStopLimit = 6,
    SellStopLimit = 7,
    BuyMarketOnOpen = 8,
    SellMarketOnOpen = 9,
    /// <summary>
    /// The legacy set's buy and sell pending commands are the limit ones (entry prices are checked as limit orders).
    /// </summary>
    TCBuy = BuyLimit,
    TCSell = SellLimit,
    TCBuyStop = BuyStop,
    TCSellStop = SellStop,
    TCBuyStopLimit = BuyStopLimit,
    TCSellStopLimit = SellStopLimit,
    /// <summary>
    /// Balance and credit operations of the legacy command set; they are not orders.
    /// </summary>
    TCBalance = 10,
    TCCredit = 11,
}
