/*
 * Maps scale positions to main colors: gives the main color for a position, the starting range for
 * sorted color parts, and an absolute position from a range start plus a relative offset within
 * it.
 */
using Core.Tools.System;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Scale;

public interface IColorScaleCalculator
{
    Argb CalculateMainColor(double colorScalePosition);
    PositionColorRange GetStartingScalePositionFor(in SortedColorParts sortedColorParts);

    double CalculateAbsoluteScalePosition(double rangeStartPosition, double relativePositionWithingRange);
}
