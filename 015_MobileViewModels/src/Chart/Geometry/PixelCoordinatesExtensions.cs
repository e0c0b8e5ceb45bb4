/*
 * Clamps a point into a view's rectangle, X to 0..Width and Y to 0..Height. For example, (−5, 900)
 * in a 400×800 view becomes (0, 800).
 */
using System;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Base.MvcAbstractions;

namespace Mobile.ViewModels.Chart.Geometry;

public static class PixelCoordinatesExtensions
{
    public static PixelCoordinates AdjustTo(this PixelCoordinates pixelCoordinates, IViewWithSize viewWithSize)
    {
        double y = Math.Max(pixelCoordinates.Y, 0);
        y = Math.Min(y, viewWithSize.Height);
        return new PixelCoordinates(Math.Min(Math.Max(pixelCoordinates.X, 0), viewWithSize.Width), y);
    }
}
