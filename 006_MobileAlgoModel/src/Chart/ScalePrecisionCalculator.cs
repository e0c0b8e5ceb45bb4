/*
 * Injectable wrapper, exported to the container, that forwards both precision queries to
 * ScalePrecisionStaticCalculator, so that consumers can depend on IScalePrecisionCalculator.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Symbols;

namespace Mobile.AlgoModel.Chart
{
    [Export(ExportKind.Auto, typeof(IScalePrecisionCalculator))]
    public class ScalePrecisionCalculator : IScalePrecisionCalculator
    {
        public int GetScalePrecision(IEnumerable<IIndicatorMetadata> indicatorMetadata, DigitsInfo? digitsInfo)
        {
            return ScalePrecisionStaticCalculator.GetScalePrecision(indicatorMetadata, digitsInfo);
        }

        /// <summary>
        /// Uses only the symbol digits; null digits info gives the fallback of 2.
        /// </summary>
        public int GetSymbolPrecisionOrFallback(DigitsInfo? digitsInfo) {
            return ScalePrecisionStaticCalculator.GetSymbolPrecisionOrFallback(digitsInfo);
        }
    }
}
