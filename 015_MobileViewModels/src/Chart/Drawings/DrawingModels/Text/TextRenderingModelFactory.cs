/*
 * Builds a text rendering model from a UI-thread text drawing and two opposite pixel corners. It
 * makes a frame styled from the drawing and nine dots with fixed moving kinds. The shared
 * coordinate service then places every handle, and finally all dots are coloured alike.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

[Export(typeof(ITextRenderingModelFactory))]
public sealed class TextRenderingModelFactory : ITextRenderingModelFactory
{
    private readonly ILineParametersFactory _lineParametersFactory;
    private readonly ISetPixelCoordinatesForTextShapesService _setPixelCoordinatesForTextShapesService;
    private readonly ITextParametersFactory _textParametersFactory;

    public TextRenderingModelFactory(
        ILineParametersFactory lineParametersFactory,
        ITextParametersFactory textParametersFactory,
        ISetPixelCoordinatesForTextShapesService setPixelCoordinatesForTextShapesService)
    {
        _lineParametersFactory = lineParametersFactory;
        _textParametersFactory = textParametersFactory;
        _setPixelCoordinatesForTextShapesService = setPixelCoordinatesForTextShapesService;
    }

    /// <summary>
    /// The corner dots move freely, the edge midpoints only across their edge (A1 and C1 lie on
    /// the vertical edges, B1 and D1 on the horizontal ones), and the centre dot moves the whole
    /// frame. Positions of every handle are derived from A and C by the shared service.
    /// </summary>
    public ITextRenderingModel Create(IUIThreadText uiThreadText, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates)
    {
        // Named constant for the five unconstrained dots, which keeps the long argument list below
        // readable.
        const ShapeMovingInteractionKind free = ShapeMovingInteractionKind.MoveVerticallyAndHorizontally;

        // Line and text style come from their factories; border opacity, background opacity and
        // background colour are copied straight from the drawing.
        var textFrameShape = new TextFrameShape(aPixelCoordinates, cPixelCoordinates, free,
            _lineParametersFactory.CreateFromDrawing(uiThreadText), _textParametersFactory.CreateFromDrawing(uiThreadText))
        {
            BorderOpacityPercent = uiThreadText.BorderOpacityPercent,
            BackgroundOpacityPercent = uiThreadText.BackgroundOpacityPercent,
            BackgroundArgb = uiThreadText.BackgroundArgb
        };

        // Arguments are positional in the order A, A1, B, B1, C, C1, D, D1, O, so reordering them
        // silently gives a dot the wrong moving kind.
        var renderingModel = new TextRenderingModel(
            uiThreadText.DrawingId,
            textFrameShape,
            new DotShape(free),
            new DotShape(ShapeMovingInteractionKind.MoveHorizontally),
            new DotShape(free),
            new DotShape(ShapeMovingInteractionKind.MoveVertically),
            new DotShape(free),
            new DotShape(ShapeMovingInteractionKind.MoveHorizontally),
            new DotShape(free),
            new DotShape(ShapeMovingInteractionKind.MoveVertically),
            new DotShape(free))
        {
            IsLocked = uiThreadText.IsLocked
        };

        // Must run after the model exists, because the service takes the model itself as its
        // input.
        _setPixelCoordinatesForTextShapesService.SetPixelCoordinatesForPoints(renderingModel, aPixelCoordinates, cPixelCoordinates);

        // Read once and applied to all nine dots, so every handle uses the drawing's main colour
        // rather than its background colour.
        var argb = uiThreadText.Argb;
        renderingModel.ADotShape.Argb = argb;
        renderingModel.A1DotShape.Argb = argb;
        renderingModel.BDotShape.Argb = argb;
        renderingModel.B1DotShape.Argb = argb;
        renderingModel.CDotShape.Argb = argb;
        renderingModel.C1DotShape.Argb = argb;
        renderingModel.DDotShape.Argb = argb;
        renderingModel.D1DotShape.Argb = argb;
        renderingModel.ODotShape.Argb = argb;

        return renderingModel;
    }
}
