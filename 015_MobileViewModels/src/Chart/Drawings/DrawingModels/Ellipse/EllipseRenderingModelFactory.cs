/*
 * Builds an ellipse rendering model from a UI-thread ellipse and two corner positions A and C in
 * pixels. The line style comes from ILineParametersFactory, and the fill comes from the drawing's
 * fill colour and opacity. The border tap test goes to ITappedInEllipseBorderService. The four
 * dots, the lock flag and the instance id all come from the same drawing.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Panels.Drawings.Ellipse;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

[Export(typeof(IEllipseRenderingModelFactory))]
public sealed class EllipseRenderingModelFactory : IEllipseRenderingModelFactory
{
    private readonly ILineParametersFactory _lineParametersFactory;
    private readonly ITappedInEllipseBorderService _tappedInEllipseBorderService;

    public EllipseRenderingModelFactory(ILineParametersFactory lineParametersFactory,
        ITappedInEllipseBorderService tappedInEllipseBorderService)
    {
        _lineParametersFactory = lineParametersFactory;
        _tappedInEllipseBorderService = tappedInEllipseBorderService;
    }

    /// <summary>
    /// The frame and all four corner dots can be dragged along both axes; the dots take the
    /// drawing's colour.
    /// </summary>
    public EllipseRenderingModel Create(IUIThreadEllipse uiThreadEllipse, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates)
    {
        // One moving kind is shared by the frame and every dot, so all of them move freely along
        // both axes.
        const ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.MoveVerticallyAndHorizontally;

        // Only corners A and C are given to the frame. Line parameters are derived from the
        // drawing itself, while the fill pairs FillArgb with FillOpacityPercent.
        var frameShape = new EllipseFrameShape(aPixelCoordinates, cPixelCoordinates, movingInteractionKind,
            _tappedInEllipseBorderService, _lineParametersFactory.CreateFromDrawing(uiThreadEllipse),
            new FillParameters(uiThreadEllipse.FillArgb, uiThreadEllipse.FillOpacityPercent));

        // The model's instance id is the drawing id, and the four dots are created with only their
        // moving kind.
        var renderingModel = new EllipseRenderingModel(uiThreadEllipse.DrawingId, frameShape,
            new DotShape(movingInteractionKind), new DotShape(movingInteractionKind),
            new DotShape(movingInteractionKind), new DotShape(movingInteractionKind))
        {
            IsLocked = uiThreadEllipse.IsLocked
        };

        // Dots take the drawing's outline colour Argb, not the fill colour, and each is set after
        // construction because DotShape is built with only its moving kind.
        renderingModel.ADotShape.Argb = uiThreadEllipse.Argb;
        renderingModel.BDotShape.Argb = uiThreadEllipse.Argb;
        renderingModel.CDotShape.Argb = uiThreadEllipse.Argb;
        renderingModel.DDotShape.Argb = uiThreadEllipse.Argb;

        return renderingModel;
    }
}
