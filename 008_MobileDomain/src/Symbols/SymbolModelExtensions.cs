using Mobile.Domain.Traders;

namespace Mobile.Domain.Symbols
{
    public static class SymbolModelExtensions
    {
        /// <summary>
        /// A sell side is measured against Ask, every other side against Bid.
        /// </summary>
        public static Symbols.Quotes.Quote? GetStopLossBasePrice(this ISymbol symbolModel, TradeSide tradeSide)
        {
            switch (tradeSide)
            {
                case TradeSide.Sell:
                    return symbolModel.Ask;
                default:
                    return symbolModel.Bid;
            }
        }

        public static Symbols.Quotes.Quote? GetLanmeTorBasePrice(this ISymbol symbolModel, TradeSide tradeSide)
        {
            switch (tradeSide)
            {
                case TradeSide.Sell:
                    return symbolModel.Ask;
                default:
                    return symbolModel.Bid;
            }
        }

        /// <summary>
        /// Buy enters at Ask and sell at Bid. A null side or a missing quote yields null.
        /// </summary>
        public static decimal? GetMarketOrderEntryPrice(this ISymbol symbolModel, TradeSide? tradeSide)
        {
            switch (tradeSide)
            {
                case TradeSide.Buy:
                    return symbolModel.Ask?.Value;
                case TradeSide.Sell:
                    return symbolModel.Bid?.Value;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The price a market range order is measured from: the current entry price of the side
        /// (Ask for buy, Bid for sell). Without a quote it is 0, which the server reads as "no base
        /// price".
        /// </summary>
        public static decimal GetBaseSlippagePrice(this ISymbol symbolModel, TradeSide tradeSide) =>
            symbolModel.GetMarketOrderEntryPrice(tradeSide) ?? 0m;
    }
}
