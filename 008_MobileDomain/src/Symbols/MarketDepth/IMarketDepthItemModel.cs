/*
 * One market depth level, made of its volume and its price as a Quote.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IMarketDepthItemModel
    {
        decimal Volume { get; }

        Quote Price { get; }
    }
}
