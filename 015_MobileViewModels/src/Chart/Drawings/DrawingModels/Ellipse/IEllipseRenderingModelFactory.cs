using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

/// <summary>
/// Builds the rendering model of an ellipse from its opposite corners A and C, styled from the
/// drawing.
/// </summary>
public interface IEllipseRenderingModelFactory
{
    EllipseRenderingModel Create(IUIThreadEllipse uiThreadEllipse, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
