using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;

/// <summary>
/// Guides the placement of a new drawing point by point: the prototype appears, the current point
/// follows the finger, and placing it moves on to the next point until the drawing is finished.
/// </summary>
public interface IDrawingPlacementStrategy
{
    IRenderingModel CreatePrototypeRenderingModel(IUIThreadDrawing drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);

    void MoveCurrentPoint(IRenderingModel renderingModel, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);

    void PlaceCurrentPoint(IRenderingModel renderingModel);

    bool IsDrawingFinished(IRenderingModel renderingModel);
}
