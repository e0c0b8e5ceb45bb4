/*
 * Plugs rectangles into the generic bounding-box interaction strategy. The base receives the
 * Rectangle drawing type and the line-parameter and duplication services, and this class only
 * builds models through the rectangle factory.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

[Export(typeof(IRectangleInteractionStrategy))]
public sealed class RectangleInteractionStrategy : BoundingBoxInteractionStrategy<IRectangleRenderingModel, IUIThreadRectangle>, IRectangleInteractionStrategy
{
    private readonly IRectangleRenderingModelFactory _rectangleRenderingModelFactory;

    public RectangleInteractionStrategy(IRectangleRenderingModelFactory rectangleRenderingModelFactory,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(UIThreadDrawingType.Rectangle, lineParametersFactory, duplicateTwoPointsRenderingModelService)
    {
        _rectangleRenderingModelFactory = rectangleRenderingModelFactory;
    }

    /// <summary>
    /// Makes the same factory call as the placement strategy, so a rebuilt model carries the same
    /// frame, fill, dot colours and lock state as a newly placed one.
    /// </summary>
    protected override IRectangleRenderingModel CreateRenderingModel(IUIThreadRectangle drawing, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates) =>
        _rectangleRenderingModelFactory.Create(drawing, aPixelCoordinates, cPixelCoordinates);
}
