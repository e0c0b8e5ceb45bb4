/*
 * Decides whether a touch hits a rectangle given by two opposite corners, aPixelCoordinates and
 * cPixelCoordinates, in any order. A touch counts if it falls within 20.0.ToPixels() of any edge
 * while inside that edge's span, or within that margin of the centre on both axes. Any other touch
 * returns false.
 */
using System;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Panels.Drawings.Rectangle
{
    [Export(typeof(ITappedInRectangleBorderService))]
    public class TappedInRectangleBorderService : ITappedInRectangleBorderService
    {
        public bool IsTapped(PixelCoordinates touchCoordinates, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates)
        {
            var pointAX = aPixelCoordinates.X;
            var pointAY = aPixelCoordinates.Y;
            
            var pointCX = cPixelCoordinates.X;
            var pointCY = cPixelCoordinates.Y;

            // Min and Max sort the corners, so the checks below do not depend on which corner is
            // which.
            var minX = Math.Min(pointAX, pointCX);
            var maxX = Math.Max(pointAX, pointCX);
            
            var minY = Math.Min(pointAY, pointCY);
            var maxY = Math.Max(pointAY, pointCY);

            // A touch inside the horizontal span counts when it is near the top or bottom edge.
            // For example, with Y from 100 to 300 and a margin of 20, Y = 115 matches the edge at
            // 100.
            if (touchCoordinates.X >= minX && touchCoordinates.X <= maxX)
            {
                if (IsCloseToLine(touchCoordinates.Y, minY) || IsCloseToLine(touchCoordinates.Y, maxY))
                {
                    return true;
                }
            }

            // Same test for the left and right edges, limited to the vertical span.
            if (touchCoordinates.Y >= minY && touchCoordinates.Y <= maxY)
            {
                if (IsCloseToLine(touchCoordinates.X, minX) || IsCloseToLine(touchCoordinates.X, maxX))
                {
                    return true;
                }
            }

            var middle = (maxX - minX) / 2 + minX;
            // This gives the same midpoint as (maxY - minY) / 2 + minY. For example, with minY =
            // 100 and maxY = 300: -100 + 300 = 200.
            var center = (minY - maxY) / 2 + maxY;
            
            // Each axis is tested on its own, so the centre hit area is a square with sides of
            // twice the margin, not a circle.
            if (IsCloseToDot(touchCoordinates.X, middle) && IsCloseToDot(touchCoordinates.Y, center))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// IsCloseToLine and IsCloseToDot make the same comparison with the same margin; the bound
        /// is inclusive.
        /// </summary>
        private static bool IsCloseToLine(double pixel1, double pixel2)
        {
            var pixel = 20.0.ToPixels();
            return Math.Abs(pixel2 - pixel1) <= pixel;
        }

        private static bool IsCloseToDot(double pixel1, double pixel2)
        {
            var pixel = 20.0.ToPixels();
            return Math.Abs(pixel2 - pixel1) <= pixel;
        }
    }
}
