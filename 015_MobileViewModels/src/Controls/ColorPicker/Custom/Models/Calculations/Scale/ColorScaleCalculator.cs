/*
 * Treats the scale's ranges as equal consecutive slices of 0..1. It converts an absolute position
 * into a range plus a relative place inside it, and back again. CalculateMainColor goes forward;
 * GetStartingScalePositionFor and CalculateAbsoluteScalePosition together go back. The scale needs
 * at least one range.
 */
using System;
using Core.Tools.System;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Range;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Scale;

public class ColorScaleCalculator : IColorScaleCalculator
{
    private readonly IColorRangeCalculator _colorRangeCalculator;
    private readonly IColorScale _scale;

    public ColorScaleCalculator(IColorScale scale, IColorRangeCalculator colorRangeCalculator)
    {
        _scale = scale;
        _colorRangeCalculator = colorRangeCalculator;
    }

    public Argb CalculateMainColor(double colorScalePosition)
    {
        var colorRanges = _scale.ColorRanges;

        // A position of 1 or more uses the last range, so 1 maps to that range's end colour
        // instead of an index past the list. Example with six ranges: 0.25 gives index 1.
        var colorRangeIndex = colorScalePosition < 1
            ? checked((int)Math.Truncate(colorRanges.Count * colorScalePosition))
            : colorRanges.Count - 1;
    
        var colorRange = colorRanges[colorRangeIndex];
        var rangeStartPosition = colorRangeIndex / (double)colorRanges.Count;
        // Continuing the example: range 1 starts at 1/6, and (0.25 − 1/6) × 6 = 0.5, halfway
        // through that range.
        var relativePositionWithingRange = (colorScalePosition - rangeStartPosition) * colorRanges.Count;

        return _colorRangeCalculator.CalculateColor(colorRange.StartArgb, colorRange.EndArgb, position: relativePositionWithingRange);
    }

    public PositionColorRange GetStartingScalePositionFor(in SortedColorParts sortedColorParts)
    {
        var currentIndex = 0;
        foreach (var colorRange in _scale.ColorRanges)
        {
            // The first range whose major and middle channels both match wins; the minor channel
            // is not compared.
            if (colorRange.MajorPart == sortedColorParts.Major && colorRange.MiddlePart == sortedColorParts.Middle)
            {
                return new PositionColorRange(currentIndex / (double)_scale.ColorRanges.Count, colorRange);
            }

            currentIndex++;
        }
        
        // Reached only when no range matches; the default scale holds all six ordered major and
        // middle pairs.
        throw new InvalidOperationException($"Could not find matching range for combination: {sortedColorParts.Major}, {sortedColorParts.Middle}, {sortedColorParts.Minor}");
    }

    public double CalculateAbsoluteScalePosition(double rangeStartPosition, double relativePositionWithingRange)
    {
        // Example: a start of 1/6 and a relative place of 0.5 give 1/6 + 0.5/6 = 0.25.
        return rangeStartPosition + relativePositionWithingRange / _scale.ColorRanges.Count;
    }

    PositionColorRange IColorScaleCalculator.GetStartingScalePositionFor(in SortedColorParts sortedColorParts) => GetStartingScalePositionFor(sortedColorParts);
}
