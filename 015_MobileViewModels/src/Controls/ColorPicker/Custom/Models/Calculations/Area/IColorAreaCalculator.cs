/*
 * Converts between positions and colors: a scale position plus an area point gives the main and
 * current colors, and a color maps back to its positions.
 */
using Core.Tools.Chart;
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;

public interface IColorAreaCalculator
{
    MainAndCurrentColors CalculateColorsFromPosition(
        double colorScalePosition,
        in Point colorAreaPosition);

    ColorAndScalePosition CalculatePositionFromColor(in Argb argb);
}
