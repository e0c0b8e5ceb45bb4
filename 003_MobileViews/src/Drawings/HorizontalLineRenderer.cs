/*
 * Draws a horizontal line drawing through an injected line renderer and dot renderer, after
 * checking that its bounds are visible on the canvas.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// A horizontal line drawing: the line, then its central dot, which is active only while the whole
/// line is selected and unlocked.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IHorizontalLineRenderer))]
public class HorizontalLineRenderer : IHorizontalLineRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly ILineShapeRenderer _lineShapeRenderer;

    public HorizontalLineRenderer(ILineShapeRenderer lineShapeRenderer, IDotShapeRenderer dotShapeRenderer)
    {
        _lineShapeRenderer = lineShapeRenderer;
        _dotShapeRenderer = dotShapeRenderer;
    }

    public void Render(IHorizontalLineRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        var isEntireModelSelected = renderingModel.SelectedShape is not null;
        var isLocked = renderingModel.IsLocked;
        // The line shows its halo whenever any part of the drawing is selected.
        _lineShapeRenderer.Render(renderingModel.LineShape, drawingArgs, isEntireModelSelected, isLocked);
        // The active flag works out as: selected and unlocked gives an active dot; selected and
        // locked, or not selected, gives an inactive one.
        _dotShapeRenderer.Render(renderingModel.CentralDot, drawingArgs, isEntireModelSelected,
            isEntireModelSelected && !isLocked, isLocked);
    }
}
