/*
 * Decides whether a touch lands on an ellipse's outline. The centre is oPixelCoordinates, and the
 * semi-axes are the horizontal and vertical distances from it to aPixelCoordinates. The touch must
 * lie strictly outside an ellipse shrunk by a margin of 20.0.ToPixels() on each axis, and strictly
 * inside one grown by the same margin.
 */
using System;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Panels.Drawings.Ellipse
{
    [Export(typeof(ITappedInEllipseBorderService))]
    public class TappedInEllipseBorderService : ITappedInEllipseBorderService
    {
        public bool IsTapped(PixelCoordinates touchCoordinates, PixelCoordinates aPixelCoordinates, PixelCoordinates oPixelCoordinates)
        {
            var touchDot = 20.0.ToPixels();
            
            // Example: with oPixelCoordinates at (200,100) and aPixelCoordinates at (300,150), the
            // axes are 100 and 50.
            var axes = GetAxes(aPixelCoordinates, oPixelCoordinates);
            
            // For those axes and a margin of 20, a touch at (300,100) gives 100²/80² ≈ 1.56
            // against the shrunk ellipse, which is outside, and 100²/120² ≈ 0.69 against the grown
            // one, which is inside, so it counts as a tap.
            var isTappedOutsideInternalEllipse = IsTappedPointOutsideOfInternalSmallEllipse(touchCoordinates, oPixelCoordinates, axes.xAxis - touchDot, axes.yAxis - touchDot);
            var isTappedInsideExternalEllipse = IsTappedPointInsideOfExternalBigEllipse(touchCoordinates, oPixelCoordinates, axes.xAxis + touchDot, axes.yAxis + touchDot);
            
            return isTappedOutsideInternalEllipse && isTappedInsideExternalEllipse;
        }

        private static bool IsTappedPointInsideOfExternalBigEllipse(PixelCoordinates touchCoordinates, PixelCoordinates oPixelCoordinates, double xAxisLength, double yAxisLength)
        {
            // Normalised ellipse equation dx²/a² + dy²/b². A value below 1 means the point is
            // inside the ellipse. A value of exactly 1 lies on the boundary, so it fails both this
            // test and the strict outer test below.
            return (Math.Pow(touchCoordinates.X - oPixelCoordinates.X, 2) / Math.Pow(xAxisLength, 2)) + (Math.Pow(touchCoordinates.Y - oPixelCoordinates.Y, 2) / Math.Pow(yAxisLength, 2)) < 1;
        }
        
        private static bool IsTappedPointOutsideOfInternalSmallEllipse(PixelCoordinates touchCoordinates, PixelCoordinates oPixelCoordinates, double xAxisLength, double yAxisLength)
        {
            return (Math.Pow(touchCoordinates.X - oPixelCoordinates.X, 2) / Math.Pow(xAxisLength, 2)) + (Math.Pow(touchCoordinates.Y - oPixelCoordinates.Y, 2) / Math.Pow(yAxisLength, 2)) > 1;
        }

        private static (double xAxis, double yAxis) GetAxes(PixelCoordinates aPixelCoordinates, PixelCoordinates oPixelCoordinates)
        {
            // Math.Abs lets aPixelCoordinates sit on any side of the centre and still give
            // positive axis lengths.
            var xAxis = Math.Abs(aPixelCoordinates.X - oPixelCoordinates.X);
            var yAxis = Math.Abs(aPixelCoordinates.Y - oPixelCoordinates.Y);

            return (xAxis, yAxis);
        }
    }
}
