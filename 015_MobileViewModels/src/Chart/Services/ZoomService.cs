/*
 * Derives chart zoom parameters from a bar width. Scale multiplies the width by a factor and
 * clamps it to 3–300 pixels, keeping fractional sizes. SnapToPixels rounds to whole pixels with an
 * odd bar width and an odd wick width. In both, the gap between bars is half the bar width, and
 * the wick is the bar width divided by ten, rounded, with a minimum of 1.
 */
using System;
using Core.Container;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.Singleton, typeof(IZoomService))]
public class ZoomService : IZoomService
{
    public ZoomParameters Scale(IZoomParameters zoomParameters, double scaleFactor)
    {
        var barWidth = ScaleBarWidth(zoomParameters.BarWidthPixels, scaleFactor);
        var distanceBetweenBars = GetDistanceBetweenBars(barWidth);
        var wickWidth = GetWickWidth(barWidth);

        return new ZoomParameters(barWidth, distanceBetweenBars, wickWidth);
    }

    public ZoomParameters SnapToPixels(IZoomParameters zoomParameters)
    {
        var barWidth = GetOddBarWidth(zoomParameters.BarWidthPixels);
        // The cast truncates, so a width of 9 gives a gap of 4.
        var distanceBetweenbars = (int)GetDistanceBetweenBars(barWidth);
        var wickWidth = GetOddWickWidth(barWidth);

        return new ZoomParameters(barWidth, distanceBetweenbars, wickWidth);
    }

    private static double GetDistanceBetweenBars(double barWidth) => barWidth / 2;

    private static int GetOddBarWidth(double floatWidth)
    {
        var truncatedWidth = (int)floatWidth;
        var extendedWidth = truncatedWidth + 1;
        // Example: 7.8 truncates to 7, which is odd and kept, while 8.4 truncates to 8 and becomes
        // 9, before clamping to 3–300.
        var result = (int)CoerceBarWidth(truncatedWidth % 2 == 1 ? truncatedWidth : extendedWidth);
        return result;
    }

    private static int GetOddWickWidth(int barWidth)
    {
        // Example: width 25 gives 2.5, which Math.Round turns into 2 (round half to even), and the
        // even check then bumps it to 3.
        var intWidth = (int)Math.Max(1, Math.Round(GetWickWidth(barWidth), 0));

        if (intWidth % 2 == 1)
        {
            return intWidth;
        }

        return intWidth + 1;
    }

    private static double GetWickWidth(double barWidth) => Math.Max(1, Math.Round(barWidth / 10));

    private static double CoerceBarWidth(double barWidth)
    {
        var min = 3;
        var max = 300;
        var result = Math.Max(min, barWidth);
        result = Math.Min(max, result);
        return result;
    }

    /// <summary>
    /// Example: width 20 scaled by 0.1 gives 2, which is clamped up to 3.
    /// </summary>
    private static double ScaleBarWidth(double barWidthPixels, double scaleFactor) => CoerceBarWidth(scaleFactor * barWidthPixels);
}
