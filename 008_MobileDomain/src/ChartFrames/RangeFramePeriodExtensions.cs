/*
 * Multiplies the range period's value by the symbol's pip size, for example 10 × 0.0001 = 0.001.
 */
using Mobile.Domain.Symbols;

namespace Mobile.Domain.ChartFrames;

public static class RangeFramePeriodExtensions
{
    public static decimal ToPriceHeight(this RangeFramePeriod rangeFramePeriod, ISymbol symbol)
    {
        return rangeFramePeriod.Value * symbol.DigitsInfo.PipSize;
    }
}
