/*
 * Builds pitchfork rendering models either from a drawing, using the screen and transformations,
 * or from three given pixel points.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    public interface IPitchforkCreateRenderingModelService
    {
        IPitchforkRenderingModel Create(IUIThreadPitchfork uiThreadPitchfork, Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
        /// <summary>
        /// This overload takes pixel coordinates directly, so it needs no transformations provider.
        /// </summary>
        IPitchforkRenderingModel Create(IUIThreadPitchfork uiThreadPitchfork, PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates);
    }
}
