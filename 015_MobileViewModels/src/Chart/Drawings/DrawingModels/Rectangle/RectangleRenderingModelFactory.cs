/*
 * Builds a complete rectangle rendering model from a UI-thread rectangle and two opposite pixel
 * corners. It copies line style, fill, lock state and colour from the drawing onto one frame and
 * four dots. All five shapes share the same moving kind.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Panels.Drawings.Rectangle;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

[Export(typeof(IRectangleRenderingModelFactory))]
public sealed class RectangleRenderingModelFactory : IRectangleRenderingModelFactory
{
    private readonly ILineParametersFactory _lineParametersFactory;
    private readonly ITappedInRectangleBorderService _tappedInRectangleBorderService;

    public RectangleRenderingModelFactory(ILineParametersFactory lineParametersFactory,
        ITappedInRectangleBorderService tappedInRectangleBorderService)
    {
        _lineParametersFactory = lineParametersFactory;
        _tappedInRectangleBorderService = tappedInRectangleBorderService;
    }

    /// <summary>
    /// The frame and all four corner dots can be dragged along both axes; the dots take the
    /// drawing's colour.
    /// </summary>
    public RectangleRenderingModel Create(IUIThreadRectangle uiThreadRectangle, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates)
    {
        // One constant for every shape keeps the frame and the dots consistent; changing it here
        // changes how all of them can be dragged.
        const ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.MoveVerticallyAndHorizontally;

        // The frame takes both corners directly, plus the tap-border service and a fill built from
        // the drawing's fill colour and fill opacity.
        var frameShape = new RectangleFrameShape(aPixelCoordinates, cPixelCoordinates, movingInteractionKind,
            _tappedInRectangleBorderService, _lineParametersFactory.CreateFromDrawing(uiThreadRectangle),
            new FillParameters(uiThreadRectangle.FillArgb, uiThreadRectangle.FillOpacityPercent));

        // Dots are passed in A, B, C, D order, matching the properties read back below. IsLocked
        // is copied so a locked drawing stays locked when its model is rebuilt.
        var renderingModel = new RectangleRenderingModel(uiThreadRectangle.DrawingId, frameShape,
            new DotShape(movingInteractionKind), new DotShape(movingInteractionKind),
            new DotShape(movingInteractionKind), new DotShape(movingInteractionKind))
        {
            IsLocked = uiThreadRectangle.IsLocked
        };

        renderingModel.ADotShape.Argb = uiThreadRectangle.Argb;
        renderingModel.BDotShape.Argb = uiThreadRectangle.Argb;
        renderingModel.CDotShape.Argb = uiThreadRectangle.Argb;
        renderingModel.DDotShape.Argb = uiThreadRectangle.Argb;

        return renderingModel;
    }
}
