/*
 * Depth level stored as an offset from a spot price, so its price follows the spot whenever the
 * spot is replaced.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public class MarketDepthCachedItemModel : IMarketDepthCachedItemModel
    {
        private Quote _spotPrice;

        public MarketDepthCachedItemModel(decimal volume, Quote spotPrice, Quote deltaFromSpot)
        {
            _spotPrice = spotPrice;

            DeltaFromSpot = deltaFromSpot;

            Volume = volume;
        }

        public Quote DeltaFromSpot { get; }

        public void SetCurrentSpotPrice(Quote spotPrice) => _spotPrice = spotPrice;

        public decimal Volume { get; }

        /// <summary>
        /// Example: spot 1.10 and delta 0.02 give 1.12; after SetCurrentSpotPrice(1.15) the same
        /// item reports 1.17.
        /// </summary>
        public Quote Price => _spotPrice + DeltaFromSpot;
    }
}
