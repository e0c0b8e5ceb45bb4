/*
 * Supplies the ellipse model to the shared bounding-box placement logic. The base class drives
 * placement and calls CreateRenderingModel with corners A and C in pixels, and this class hands
 * that call on to the injected ellipse factory.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

[Export(typeof(IEllipseDrawingPlacementStrategy))]
public class EllipseDrawingPlacementStrategy : BoundingBoxDrawingPlacementStrategy<IUIThreadEllipse, EllipseRenderingModel>, IEllipseDrawingPlacementStrategy
{
    private readonly IEllipseRenderingModelFactory _ellipseRenderingModelFactory;

    public EllipseDrawingPlacementStrategy(IEllipseRenderingModelFactory ellipseRenderingModelFactory)
    {
        _ellipseRenderingModelFactory = ellipseRenderingModelFactory;
    }

    /// <summary>
    /// The same factory call as in the ellipse interaction strategy, so placed and loaded ellipses
    /// are built alike.
    /// </summary>
    protected override EllipseRenderingModel CreateRenderingModel(IUIThreadEllipse drawing, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates) =>
        _ellipseRenderingModelFactory.Create(drawing, aPixelCoordinates, cPixelCoordinates);
}
