/*
 * Gives the shared bounding-box interaction logic its ellipse-specific part, which is only how a
 * rendering model is built. Dragging, tapping and duplication come from the base. Models are
 * created through the same ellipse factory used during placement.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

[Export(typeof(IEllipseInteractionStrategy))]
public sealed class EllipseInteractionStrategy : BoundingBoxInteractionStrategy<IEllipseRenderingModel, IUIThreadEllipse>, IEllipseInteractionStrategy
{
    private readonly IEllipseRenderingModelFactory _ellipseRenderingModelFactory;

    /// <summary>
    /// The base receives UIThreadDrawingType.Ellipse together with the line-parameter and two-point
    /// duplication services. Only CreateRenderingModel is ellipse-specific.
    /// </summary>
    public EllipseInteractionStrategy(IEllipseRenderingModelFactory ellipseRenderingModelFactory,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(UIThreadDrawingType.Ellipse, lineParametersFactory, duplicateTwoPointsRenderingModelService)
    {
        _ellipseRenderingModelFactory = ellipseRenderingModelFactory;
    }

    protected override IEllipseRenderingModel CreateRenderingModel(IUIThreadEllipse drawing, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates) =>
        _ellipseRenderingModelFactory.Create(drawing, aPixelCoordinates, cPixelCoordinates);
}
