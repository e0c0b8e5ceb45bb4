/*
 * Places new rectangles by reusing the bounding-box placement flow. This class supplies only model
 * construction, which it hands to the rectangle factory with corners A and C. The interaction
 * strategy uses the same factory, so freshly placed rectangles and rectangles rebuilt later come
 * out identical.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

[Export(typeof(IRectangleDrawingPlacementStrategy))]
public class RectangleDrawingPlacementStrategy : BoundingBoxDrawingPlacementStrategy<IUIThreadRectangle, RectangleRenderingModel>, IRectangleDrawingPlacementStrategy
{
    private readonly IRectangleRenderingModelFactory _rectangleRenderingModelFactory;

    public RectangleDrawingPlacementStrategy(IRectangleRenderingModelFactory rectangleRenderingModelFactory)
    {
        _rectangleRenderingModelFactory = rectangleRenderingModelFactory;
    }

    protected override RectangleRenderingModel CreateRenderingModel(IUIThreadRectangle drawing, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates) =>
        _rectangleRenderingModelFactory.Create(drawing, aPixelCoordinates, cPixelCoordinates);
}
