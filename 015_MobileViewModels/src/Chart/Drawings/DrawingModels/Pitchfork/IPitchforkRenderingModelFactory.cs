/*
 * Declares how a pitchfork rendering model is built from its UI-thread drawing and the pixel
 * positions of points A, B and C.
 */
using Core.Tools;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Panels.Drawings;
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;

public interface IPitchforkRenderingModelFactory
{
    /// <summary>
    /// Coordinates arrive already in pixels, so callers convert chart points before calling.
    /// </summary>
    IPitchforkRenderingModel Create(IUIThreadPitchfork uiThreadPitchfork, PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
