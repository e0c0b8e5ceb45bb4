/*
 * Market depth item that has a DeltaFromSpot quote and a setter for the current spot price.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public interface IMarketDepthCachedItemModel : IMarketDepthItemModel
    {
        Quote DeltaFromSpot { get; }

        void SetCurrentSpotPrice(Quote spotPrice);
    }
}
