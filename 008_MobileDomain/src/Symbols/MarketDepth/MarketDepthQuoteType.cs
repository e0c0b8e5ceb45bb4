/*
 * Selects the bid or the ask side of market depth.
 */
namespace Mobile.Domain.Symbols.MarketDepth
{
    public enum MarketDepthQuoteType
    {
        Bid,
        Ask,
    }
}
