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
    }
}
