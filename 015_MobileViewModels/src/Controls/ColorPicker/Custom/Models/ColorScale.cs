/*
 * Holds the ordered ranges; ColorScaleCalculator gives each an equal slice of 0..1.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

public class ColorScale : IColorScale
{
    public ColorScale(IReadOnlyList<ColorRange> colorRanges)
    {
        ColorRanges = colorRanges;
    }

    public IReadOnlyList<ColorRange> ColorRanges { get; }
}
