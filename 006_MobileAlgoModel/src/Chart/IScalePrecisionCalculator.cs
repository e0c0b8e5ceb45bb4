/*
 * Declares how scale precision is found from indicator metadata and symbol digits, or from the
 * symbol digits alone with a fallback.
 */
using System.Collections.Generic;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Symbols;

namespace Mobile.AlgoModel.Chart;

public interface IScalePrecisionCalculator
{
    int GetScalePrecision(IEnumerable<IIndicatorMetadata> indicatorMetadata, DigitsInfo digitsInfo);
    int GetSymbolPrecisionOrFallback(DigitsInfo digitsInfo);
}
