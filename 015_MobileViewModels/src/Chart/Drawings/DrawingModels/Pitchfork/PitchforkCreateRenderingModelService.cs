/*
 * Builds pitchfork rendering models by turning the drawing's three anchor points into pixel
 * coordinates and passing them to the injected factory. If any of the three points lacks a date or
 * a price, the drawing is treated as new and gets a default layout scaled to the screen bounds.
 * Otherwise each stored point is projected to pixels through the transformations provider. The
 * second Create overload hands already known pixel coordinates straight to the factory, and the
 * projected branch of the first overload also ends there.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    [Export(InstanceKind.Singleton, typeof(IPitchforkCreateRenderingModelService))]
    public sealed class PitchforkCreateRenderingModelService : IPitchforkCreateRenderingModelService
    {
        private readonly IPitchforkRenderingModelFactory _pitchforkRenderingModelFactory;

        public PitchforkCreateRenderingModelService(IPitchforkRenderingModelFactory pitchforkRenderingModelFactory)
        {
            _pitchforkRenderingModelFactory = pitchforkRenderingModelFactory;
        }

        public IPitchforkRenderingModel Create(
            IUIThreadPitchfork uiThreadPitchfork,
            Bounds screenBounds,
            IUIThreadTransformationsProvider uiThreadTransformationsProvider)
        {
            // Default layout example: on an 800 by 600 screen A lands at (80, 480), B at (400,
            // 480) and C at (240, 300), so C shares its X with the midpoint of A and B and sits at
            // a different height.
            if (IsNewDrawing(uiThreadPitchfork.PointA, uiThreadPitchfork.PointB, uiThreadPitchfork.PointC))
            {
                var aPixelCoordinates = new PixelCoordinates(screenBounds.Width * 0.1, screenBounds.Height * 0.8);
                var bPixelCoordinates = new PixelCoordinates(screenBounds.Width * 0.5, screenBounds.Height * 0.8);
                var cPixelCoordinates = new PixelCoordinates(screenBounds.Width * 0.3, screenBounds.Height * 0.5);

                return _pitchforkRenderingModelFactory.Create(uiThreadPitchfork, aPixelCoordinates, bPixelCoordinates,
                    cPixelCoordinates);
            }

            var aPoint = uiThreadPitchfork.PointA;
            var aPixel = uiThreadTransformationsProvider.GetPixelCoordinates(aPoint);

            var bPoint = uiThreadPitchfork.PointB;
            var bPixel = uiThreadTransformationsProvider.GetPixelCoordinates(bPoint);

            var cPoint = uiThreadPitchfork.PointC;
            var cPixel = uiThreadTransformationsProvider.GetPixelCoordinates(cPoint);

            // Delegates to the overload below, so new and existing drawings reach the same factory
            // call.
            return Create(uiThreadPitchfork, aPixel, bPixel, cPixel);
        }

        public IPitchforkRenderingModel Create(IUIThreadPitchfork uiThreadPitchfork,
            PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates)
        {
            return _pitchforkRenderingModelFactory.Create(uiThreadPitchfork, aPixelCoordinates, bPixelCoordinates,
                cPixelCoordinates);
        }

        /// <summary>
        /// Returns true as soon as any one of the six values is missing, so a drawing with only
        /// some points filled in is still laid out from the screen defaults.
        /// </summary>
        private static bool IsNewDrawing(Domain.Drawings.IPoint pointA, Domain.Drawings.IPoint pointB,
            Domain.Drawings.IPoint pointC)
        {
            if (//AreDatesEmpty
                pointA.DateTime.HasValue &&
                pointB.DateTime.HasValue &&
                pointC.DateTime.HasValue &&
                //ArePricesEmpty
                pointA.Price.HasValue &&
                pointB.Price.HasValue &&
                pointC.Price.HasValue)
            {
                return false;
            }

            return true;
        }
    }
}
