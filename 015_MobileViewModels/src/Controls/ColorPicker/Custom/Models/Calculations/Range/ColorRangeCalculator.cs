/*
 * Interpolates linearly between two colours channel by channel, and inverts that for one channel
 * value to get the ratio along a range.
 */
using System;
using Core.Container;
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Range;

[Export(typeof(IColorRangeCalculator))]
public class ColorRangeCalculator : IColorRangeCalculator
{
    public Argb CalculateColor(in Argb fromArgb, in Argb toArgb, double position)
    {
        // The cast truncates toward zero. Because it is checked, a position outside 0..1 that
        // pushes a channel past 0..255 throws OverflowException.
        byte CalculateTarget(byte startValue, int delta) => checked((byte)(startValue + (position *  delta)));
        
        var deltaA = checked(toArgb.A - fromArgb.A);
        var deltaR = checked(toArgb.R - fromArgb.R);
        var deltaG = checked(toArgb.G - fromArgb.G);
        var deltaB = checked(toArgb.B - fromArgb.B);
        
        return Argb.From(CalculateTarget(fromArgb.A, deltaA), CalculateTarget(fromArgb.R, deltaR), CalculateTarget(fromArgb.G, deltaG), CalculateTarget(fromArgb.B, deltaB));
    }

    public double CalculateRangePosition(byte startValue, byte endValue, byte targetValue)
    {
        if (startValue == endValue)
        {
            // Equal ends return 0 instead of dividing by zero; with the default scale this happens
            // for black and grey inputs.
            return 0;
        }

        // Example: start 255, end 0 and target 128 give −127/−255 ≈ 0.498.
        return checked((double)(targetValue - startValue) / (endValue - startValue));
    }

    Argb IColorRangeCalculator.CalculateColor(in Argb fromArgb, in Argb toArgb, double position) => CalculateColor(fromArgb, toArgb, position);
}
