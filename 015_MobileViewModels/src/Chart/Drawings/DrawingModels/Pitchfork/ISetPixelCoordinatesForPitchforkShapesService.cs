/*
 * Declares a service that positions the shapes of an existing pitchfork model from pixel points A,
 * B and C, changing that model instead of returning a new one.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;

public interface ISetPixelCoordinatesForPitchforkShapesService
{
    void SetPixelCoordinatesForPoints(IPitchforkRenderingModel pitchforkRenderingModel, PixelCoordinates aCoordinates, PixelCoordinates bCoordinates, PixelCoordinates cCoordinates);
}
