/*
 * Pixel sizes of a bar at a zoom level: body, gap, wick and total width.
 */
using System;

namespace Mobile.ViewModels.Chart
{
    public interface IZoomParameters
    {
        double BarWidthPixels { get; }
        double DistanceBetweenBarsPixels { get; }
        double WickWidthPixels { get; }
        double TotalBarWidthPixels { get; }
    }
}
