/*
 * Returns the cached market depth model for a symbol and for the bid or ask side.
 */
namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public interface IMarketDepthCachedRepository
    {
        IMarketDepthCachedModel GetMarketDepthForSymbol(ISymbol symbol, MarketDepthQuoteType marketDepthQuoteType);
    }
}
