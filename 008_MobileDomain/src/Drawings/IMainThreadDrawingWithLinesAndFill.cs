/*
 * Adds a fill to line drawings: a fill color set through a levels-aware method, plus fill opacity
 * with its minimum, maximum and a SetFillOpacitySafe setter.
 */
using Core.Tools.System;

namespace Mobile.Domain.Drawings
{
    public interface IMainThreadDrawingWithLinesAndFill : IMainThreadDrawingWithLines
    {
        Argb FillArgb { get; }
        int FillOpacityPercent { get; set; }
        int MinFillOpacity { get; }
        int MaxFillOpacity { get; }
        void SetFillOpacitySafe(int opacityPercent);
        void SetFillArgbIncludingLevels(Argb color);
    }
}
