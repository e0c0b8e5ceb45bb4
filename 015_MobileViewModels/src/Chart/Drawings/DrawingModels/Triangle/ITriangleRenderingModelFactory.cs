using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

/// <summary>
/// Builds the rendering model of a triangle from its three corners, styled from the drawing.
/// </summary>
public interface ITriangleRenderingModelFactory
{
    TriangleRenderingModel Create(IUIThreadTriangle uiThreadTriangle, PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
