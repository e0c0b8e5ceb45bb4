/*
 * Computes the volume-weighted average price of filling a given volume from depth levels taken in
 * order, rounded to the symbol's digits; it returns null for zero volume or when there are no
 * levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools;
using Core.Tools.Extensions;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth
{
    [Export(InstanceKind.SingleInstancePerContext, typeof(IVwapCalculationService))]
    public class VwapCalculationService : IVwapCalculationService
    {
        public Quote? CalculateVwap(
            decimal volume,
            DigitsInfo digitsInfo,
            IEnumerable<IMarketDepthItemModel> marketDepthItemModels
        ) {
            if (volume == decimal.Zero || marketDepthItemModels.IsEmpty())
            {
                return null;
            }

            var sum = 0m;

            var restVolume = volume;

            foreach (var itemModel in marketDepthItemModels)
            {
                // Example: volume 3 against levels (1.10, 2) and (1.20, 5) takes 2 then 1, for a
                // sum of 3.40 and a VWAP of 3.40 / 3 rounded to the digits.
                var fulfilledVolume = Math.Min(restVolume, itemModel.Volume);

                sum += itemModel.Price.Value * fulfilledVolume;

                restVolume -= itemModel.Volume;

                if (restVolume <= decimal.Zero)
                {
                    break;
                }
            }

            // Volume beyond the whole book is priced at the last level: volume 10 against the same
            // levels gives (2.20 + 6.00 + 3.60) / 10 = 1.18.
            if (restVolume > decimal.Zero)
            {
                sum += marketDepthItemModels.Last().Price.Value * restVolume;
            }

            var rawVwap = sum / volume;

            var formattedVwap = Math.Round(rawVwap, digitsInfo.Digits);

            return new Quote(digitsInfo, formattedVwap);
        }
    }
}
