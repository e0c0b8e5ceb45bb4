using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

/// <summary>
/// Builds the rendering model of a rectangle from its opposite corners A and C, styled from the
/// drawing.
/// </summary>
public interface IRectangleRenderingModelFactory
{
    RectangleRenderingModel Create(IUIThreadRectangle uiThreadRectangle, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
