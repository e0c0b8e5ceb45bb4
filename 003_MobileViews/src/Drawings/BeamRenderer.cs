/*
 * Draws one trend-line model by delegating. A visibility test on its rendering bounds comes first,
 * then the three-point line renderer runs, then the text shape renderer, so the label paints over
 * the line.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// A trend line: the line with its three handle dots, then its label on top.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IBeamRenderer))]
public sealed class BeamRenderer : IBeamRenderer
{
    private readonly ITextShapeRenderer _textShapeRenderer;
    private readonly IThreePointsLineRenderer _threePointsLineRenderer;

    public BeamRenderer(IThreePointsLineRenderer threePointsLineRenderer, ITextShapeRenderer textShapeRenderer)
    {
        _threePointsLineRenderer = threePointsLineRenderer;
        _textShapeRenderer = textShapeRenderer;
    }

    public void Render(IBeamRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        // One off-canvas check covers both the line and the label, so neither renderer is called
        // for a drawing outside the view.
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        // Selection reaches the line renderer only as a flag for whether SelectedShape is
        // non-null.
        _threePointsLineRenderer.Render(renderingModel.LineModel, renderingModel.SelectedShape is not null, drawingArgs, renderingModel.IsLocked);

        if (renderingModel.TextShape != null)
            _textShapeRenderer.Render(renderingModel.TextShape, drawingArgs);
    }
}
