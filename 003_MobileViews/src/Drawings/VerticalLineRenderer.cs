/*
 * Renders a vertical line drawing, line first and then its central dot, when its rendering bounds
 * are visible on the canvas.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

[Export(InstanceKind.Transitive, typeof(IVerticalLineRenderer))]
public class VerticalLineRenderer : IVerticalLineRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly ILineShapeRenderer _lineShapeRenderer;

    public VerticalLineRenderer(ILineShapeRenderer lineShapeRenderer, IDotShapeRenderer dotShapeRenderer)
    {
        _lineShapeRenderer = lineShapeRenderer;
        _dotShapeRenderer = dotShapeRenderer;
    }

    public void Render(IVerticalLineRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        var isEntireModelSelected = renderingModel.IsEntireModelSelected();
        var isLocked = renderingModel.IsLocked;
        // The line shape receives the whole-model selection rather than a flag of its own.
        _lineShapeRenderer.Render(renderingModel.LineShape, drawingArgs, isEntireModelSelected, isLocked);
        // The central dot is active only when the whole model is selected and unlocked. A selected
        // but locked model therefore shows just the small selected dot, with no aura.
        _dotShapeRenderer.Render(renderingModel.CentralDot, drawingArgs, isEntireModelSelected,
            isEntireModelSelected && !isLocked, isLocked);
    }
}
