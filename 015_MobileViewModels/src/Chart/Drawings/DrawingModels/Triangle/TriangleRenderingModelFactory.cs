/*
 * Builds a TriangleRenderingModel for a triangle drawing at given pixel corners. The frame gets
 * the line-tap service, line parameters derived from the drawing, and fill built from the
 * drawing's fill colour and opacity. Three new dots share the same moving kind and the drawing's
 * colour. The model carries the drawing id and its lock state.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

[Export(typeof(ITriangleRenderingModelFactory))]
public sealed class TriangleRenderingModelFactory : ITriangleRenderingModelFactory
{
    private readonly IIsLineTappedService _isLineTappedService;
    private readonly ILineParametersFactory _lineParametersFactory;

    public TriangleRenderingModelFactory(ILineParametersFactory lineParametersFactory, IIsLineTappedService isLineTappedService)
    {
        _lineParametersFactory = lineParametersFactory;
        _isLineTappedService = isLineTappedService;
    }

    /// <summary>
    /// The frame and the three dots can be dragged along both axes; the dots take the drawing's
    /// colour and the frame its line and fill.
    /// </summary>
    public TriangleRenderingModel Create(IUIThreadTriangle uiThreadTriangle, PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates)
    {
        // Every shape built here, frame and dots alike, gets this same moving kind.
        const ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.MoveVerticallyAndHorizontally;

        var frameShape = new TriangleFrameShape(aPixelCoordinates, bPixelCoordinates, cPixelCoordinates, movingInteractionKind,
            _isLineTappedService, _lineParametersFactory.CreateFromDrawing(uiThreadTriangle))
        {
            FillParameters = new FillParameters(uiThreadTriangle.FillArgb, uiThreadTriangle.FillOpacityPercent)
        };

        // The dots are created without coordinates; the model's constructor copies the frame's
        // three corners onto them.
        var renderingModel = new TriangleRenderingModel(uiThreadTriangle.DrawingId, frameShape,
            new DotShape(movingInteractionKind), new DotShape(movingInteractionKind), new DotShape(movingInteractionKind))
        {
            IsLocked = uiThreadTriangle.IsLocked
        };

        // Dot colours are set through the model after construction, and all three use the
        // drawing's main colour, not its fill colour.
        renderingModel.DotAShape.Argb = uiThreadTriangle.Argb;
        renderingModel.DotBShape.Argb = uiThreadTriangle.Argb;
        renderingModel.DotCShape.Argb = uiThreadTriangle.Argb;

        return renderingModel;
    }
}
