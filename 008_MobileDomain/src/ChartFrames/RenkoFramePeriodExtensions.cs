/*
 * Multiplies the Renko period's value by the symbol's pip size, for example 10 × 0.0001 = 0.001.
 */
using Mobile.Domain.Symbols;

namespace Mobile.Domain.ChartFrames;

public static class RenkoFramePeriodExtensions
{
    public static decimal ToPriceHeight(this RenkoFramePeriod renkoFramePeriod, ISymbol symbol)
    {
        return renkoFramePeriod.Value * symbol.DigitsInfo.PipSize;
    }
}
