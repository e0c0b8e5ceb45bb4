/*
 * Maps between picker positions and colours in both directions. Going forward, the scale position
 * picks a main colour, X blends from white toward that colour, and Y blends the result toward
 * black. Going backward, the colour's channels are ranked and the scale range whose major and
 * middle channels match is chosen. From there the darkening, the white-to-main blend and the place
 * inside the range are each recovered from one channel. All blending and ratio work is done by the
 * range calculator, and the scale calculator is built once per instance for the given scale.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Tools.Chart;
using Core.Tools.System;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Range;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Scale;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;

public class ColorAreaCalculator : IColorAreaCalculator
{
    private const byte Black = 0x00;
    private const byte White = 0xFF;
    private readonly Argb _blackArgb = Argb.From(a: 0xFF, r: Black, g: Black, b: Black);
    private readonly Argb _whiteArgb = Argb.From(a: 0xFF, r: White, g: White, b: White);
    private readonly IColorPartsCalculator _colorPartsCalculator;
    private readonly IColorRangeCalculator _colorRangeCalculator;
    private readonly IColorScaleCalculator _colorScaleCalculator;

    public ColorAreaCalculator(IColorScale colorScale, IColorScaleCalculatorFactory colorScaleCalculatorFactory,
        IColorRangeCalculator colorRangeCalculator, IColorPartsCalculator colorPartsCalculator)
    {
        _colorRangeCalculator = colorRangeCalculator;
        _colorPartsCalculator = colorPartsCalculator;
        _colorScaleCalculator = colorScaleCalculatorFactory.Create(colorScale);
    }

    public MainAndCurrentColors CalculateColorsFromPosition(double colorScalePosition, in Point colorAreaPosition)
    {
        var mainArgb = _colorScaleCalculator.CalculateMainColor(colorScalePosition);

        // Example: with main (255,128,0) and X 0.5 this gives (255,191,127) after truncation; then
        // Y 0 keeps that colour and Y 1 gives black.
        var fromWhiteToMainArgb = _colorRangeCalculator.CalculateColor(_whiteArgb, toArgb: mainArgb, position: colorAreaPosition.X);
        var currentArgb = _colorRangeCalculator.CalculateColor(fromWhiteToMainArgb, toArgb: _blackArgb, position: colorAreaPosition.Y);

        return new MainAndCurrentColors(mainArgb, currentArgb);
    }

    public ColorAndScalePosition CalculatePositionFromColor(in Argb argb)
    {
        var colorParts = _colorPartsCalculator.SortColorParts(argb);
        var rangePosition = _colorScaleCalculator.GetStartingScalePositionFor(colorParts);
        var mainArgb = rangePosition.ColorRange.StartArgb;
        
        var majorPartFromMainArgb = _colorPartsCalculator.GetColorPart(mainArgb, colorParts.Major);
        var majorPartFromArgb = _colorPartsCalculator.GetColorPart(argb, colorParts.Major);
        // In the default scale the major channel of each range start is 255, and the white blend
        // leaves it there, so only darkening changes it. Example: for (200,100,50) red is major,
        // and (200−255)/(0−255) ≈ 0.216 becomes Y.
        var majorDistanceFromBlack = _colorRangeCalculator.CalculateRangePosition(startValue: majorPartFromMainArgb, endValue: Black, targetValue: majorPartFromArgb);

        var mainArgbWithMajorDistanceAndBlack = _colorRangeCalculator.CalculateColor(mainArgb, toArgb: _blackArgb, position: majorDistanceFromBlack);
        var whiteWithMajorDistanceAndBlack = _colorRangeCalculator.CalculateColor(fromArgb: _whiteArgb, toArgb: _blackArgb, position: majorDistanceFromBlack);

        var minorPartFromOriginalColor = _colorPartsCalculator.GetColorPart(argb, colorParts.Minor);
        var minorPartFromMainColor = _colorPartsCalculator.GetColorPart(whiteWithMajorDistanceAndBlack, colorParts.Minor);
        // White darkened by the same amount, here (200,200,200), holds the minor channel with no
        // main colour mixed in. The default range start has 0 there, so (50−200)/(0−200) = 0.75
        // becomes X.
        var minorDistanceFromBlack = _colorRangeCalculator.CalculateRangePosition(startValue: minorPartFromMainColor, endValue: Black, targetValue: minorPartFromOriginalColor);
        var colorAreaPosition = _colorRangeCalculator.CalculateColor(fromArgb: whiteWithMajorDistanceAndBlack, toArgb: mainArgbWithMajorDistanceAndBlack, position: minorDistanceFromBlack);

        var endArgbWithMajorDistanceAndBlack = _colorRangeCalculator.CalculateColor(rangePosition.ColorRange.EndArgb, toArgb: _blackArgb, position: majorDistanceFromBlack);
        var endColorAreaPosition = _colorRangeCalculator.CalculateColor(fromArgb: whiteWithMajorDistanceAndBlack, toArgb: endArgbWithMajorDistanceAndBlack, position: minorDistanceFromBlack);

        var middlePartFromStart = _colorPartsCalculator.GetColorPart(colorAreaPosition, colorParts.Middle);
        var middlePartFromEnd = _colorPartsCalculator.GetColorPart(endColorAreaPosition, colorParts.Middle);
        var middlePartFromArgb = _colorPartsCalculator.GetColorPart(argb, colorParts.Middle);
        // The same X and Y applied to the range's start and end colours give the middle channel at
        // both ends, here 50 and 200. The target 100 lies a third of the way, so the scale
        // position is 0 + 0.333/6 ≈ 0.056.
        var relativePositionWithinRange = _colorRangeCalculator.CalculateRangePosition(middlePartFromStart, middlePartFromEnd, targetValue: middlePartFromArgb);

        var position = _colorScaleCalculator.CalculateAbsoluteScalePosition(rangePosition.Position, relativePositionWithinRange);

        var resultMainColor = _colorScaleCalculator.CalculateMainColor(position);

        // The point is (minor ratio, major ratio), matching the forward blend order. Running
        // forward from it gives (200,99,49), close to the input after truncation.
        return new ColorAndScalePosition(resultMainColor, colorScalePosition: position, new Point(minorDistanceFromBlack,  majorDistanceFromBlack));
    }

    MainAndCurrentColors IColorAreaCalculator.CalculateColorsFromPosition(double colorScalePosition, in Point colorAreaPosition) => CalculateColorsFromPosition(colorScalePosition, colorAreaPosition);

    ColorAndScalePosition IColorAreaCalculator.CalculatePositionFromColor(in Argb argb) => CalculatePositionFromColor(argb);
}
