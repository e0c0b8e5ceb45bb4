/*
 * Computes a color between two endpoint colors at a position, and finds where a byte value sits
 * between two bytes.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Range;

public interface IColorRangeCalculator
{
    Argb CalculateColor(in Argb fromArgb, in Argb toArgb, double position);
    double CalculateRangePosition(byte startValue, byte endValue, byte targetValue);
}
