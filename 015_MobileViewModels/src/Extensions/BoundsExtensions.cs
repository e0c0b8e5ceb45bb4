/*
 * Geometry helpers for chart bounds that grow a box, widen it, or take the union of several boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Extensions
{
    public static class BoundsExtensions
    {
        public static Bounds Inflate(this Bounds bounds, double inflateDelta)
        {
            // The box grows by the delta on every side, so each size grows by twice the delta; for
            // example left 10, width 50 and delta 5 give left 5 and width 60.
            double width = inflateDelta * 2;
            return Bounds.CreateByCoordinateAndSize(bounds.Left - inflateDelta, bounds.Top - inflateDelta, bounds.Width + width, bounds.Height + width);
        }

        public static Bounds IncreaseWidth(this Bounds bounds, double ratio)
        {
            // Left and top stay fixed, so the box widens to the right only, and a ratio below 1
            // narrows it.
            return Bounds.CreateByCoordinateAndSize(bounds.Left, bounds.Top, bounds.Width * ratio, bounds.Height);
        }

        public static Bounds Join(this Bounds bounds1, Bounds bounds2)
        {
            return Bounds.CreateByRectCoordinates(
                Math.Min(bounds1.Left, bounds2.Left),
                Math.Min(bounds1.Top, bounds2.Top),
                Math.Max(bounds1.Right, bounds2.Right),
                Math.Max(bounds1.Bottom, bounds2.Bottom));
        }

        public static Bounds Combine(this IList<Bounds> bounds)
        {
            // An empty list throws InvalidOperationException from Enumerable.Min.
            double left = bounds.Min(b => b.Left);
            double top = bounds.Min(b => b.Top);
            double right = bounds.Max(b => b.Right);
            double bottom = bounds.Max(b => b.Bottom);
            return Bounds.CreateByRectCoordinates(left, top, right, bottom);
        }
    }
}
