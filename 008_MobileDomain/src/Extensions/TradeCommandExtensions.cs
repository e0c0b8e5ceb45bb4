/*
 * Converts between trade commands and trade sides, and builds a pending-order command from a side
 * plus an order type.
 */
using Mobile.Domain.Legacy;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Extensions
{
    public static class TradeCommandExtensions
    {
        public static TradeSide ToTradeSide(this TradeCommand tradeCommand)
        {
            // Each of the five Buy variants maps to Buy and each of the five Sell variants to
            // Sell. Any other command leaves the switch.
            switch (tradeCommand)
            {
                case TradeCommand.Buy:
                case TradeCommand.BuyLimit:
                case TradeCommand.BuyStop:
                case TradeCommand.BuyStopLimit:
                case TradeCommand.BuyMarketOnOpen:
                    return TradeSide.Buy;
                case TradeCommand.Sell:
                case TradeCommand.SellLimit:
                case TradeCommand.SellStop:
                case TradeCommand.SellStopLimit:
                case TradeCommand.SellMarketOnOpen:
                    return TradeSide.Sell;
            }

            // Reached only by commands not listed in the switch above.
            throw new ArgumentException("Invalid trade command", nameof(tradeCommand));
        }

        public static TradeCommand ToTradeCommand(this TradeSide tradeCommand)
        {
            // Only the plain market commands are produced here. Any side other than Buy or Sell
            // throws ArgumentOutOfRangeException.
            switch (tradeCommand)
            {
                case TradeSide.Buy:
                    return TradeCommand.Buy;
                case TradeSide.Sell:
                    return TradeCommand.Sell;
                default:
                    throw new ArgumentOutOfRangeException(nameof(tradeCommand));
            }
        }

        public static TradeCommand ToTradeCommand(this TradeSide tradeCommand, PendingOrderType orderType)
        {
            // The side is checked first, then the order type. For example, Sell with StopLimit
            // gives SellStopLimit, and Buy with MarketOnOpen gives BuyMarketOnOpen.
            switch (tradeCommand)
            {
                case TradeSide.Buy:
                    switch (orderType)
                    {
                        case PendingOrderType.Limit:
                            return TradeCommand.BuyLimit;
                        case PendingOrderType.Stop:
                            return TradeCommand.BuyStop;
                        case PendingOrderType.StopLimit:
                            return TradeCommand.BuyStopLimit;
                        case PendingOrderType.MarketOnOpen:
                            return TradeCommand.BuyMarketOnOpen;
                        // An unknown order type throws even when the side is valid.
                        default:
                            throw new ArgumentOutOfRangeException(nameof(orderType));
                    }
                case TradeSide.Sell:
                    switch (orderType)
                    {
                        case PendingOrderType.Limit:
                            return TradeCommand.SellLimit;
                        case PendingOrderType.Stop:
                            return TradeCommand.SellStop;
                        case PendingOrderType.StopLimit:
                            return TradeCommand.SellStopLimit;
                        case PendingOrderType.MarketOnOpen:
                            return TradeCommand.SellMarketOnOpen;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(orderType));
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(tradeCommand));
            }
        }
    }
}
