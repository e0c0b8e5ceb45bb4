/*
 * Chooses how many decimals a chart scale shows: the largest precision declared by any non-overlay
 * indicator wins, otherwise the symbol's digits, otherwise 2.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Symbols;

namespace Mobile.AlgoModel.Chart
{

    public class ScalePrecisionStaticCalculator
    {

        public const int FallbackScalePrecision = 2;

        public static int GetScalePrecision(IEnumerable<IIndicatorMetadata> indicatorMetadata, DigitsInfo? digitsInfoOrNull)
        {
            // Example: non-overlay precisions 4 and 6 plus an overlay with 8 give 6. If no
            // non-overlay indicator declares a precision, the symbol digits decide.
            var indicatorScalePrecisions = indicatorMetadata.Where(m => !m.IsOverlay && m.ScalePrecision != null)
                .Select(metadata => metadata.ScalePrecision).OfType<int>().ToArray();

            if (indicatorScalePrecisions.Any())
            {
                return indicatorScalePrecisions.Max();
            }

            return GetSymbolPrecisionOrFallback(digitsInfoOrNull);
        }

        public static int GetSymbolPrecisionOrFallback(DigitsInfo? digitsInfoOrNull) {
            // Null digits info gives 2; a digits value of 0 is kept as 0.
            return digitsInfoOrNull?.Digits ?? FallbackScalePrecision;
        }
    }
}
