/*
 * Computes an optional VWAP Quote for a volume from market depth items and digits info.
 */
using System.Collections.Generic;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IVwapCalculationService
    {
        Quote? CalculateVwap(decimal volume, DigitsInfo digitsInfo, IEnumerable<IMarketDepthItemModel> marketDepthItemModels);
    }
}
