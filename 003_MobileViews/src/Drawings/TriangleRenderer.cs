/*
 * Renders a triangle drawing when its rendering bounds are visible on the canvas. The frame is
 * drawn first and then the A, B and C dots, so the dots paint over it.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

[Export(InstanceKind.Transitive, typeof(ITriangleRenderer))]
public sealed class TriangleRenderer : ITriangleRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly ITriangleFrameRenderer _triangleFrameRenderer;

    public TriangleRenderer(IDotShapeRenderer dotShapeRenderer, ITriangleFrameRenderer triangleFrameRenderer)
    {
        _dotShapeRenderer = dotShapeRenderer;
        _triangleFrameRenderer = triangleFrameRenderer;
    }

    /// <summary>
    /// Each dot is drawn as selected when the whole model is selected, and as active when its own
    /// IsSelected is set. The locked flag can suppress the active dot's triangles and change its
    /// colour.
    /// </summary>
    public void Render(ITriangleRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        var isLocked = renderingModel.IsLocked;
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        var isEntireModelSelected = renderingModel.IsEntireModelSelected();

        // The frame uses its own IsSelected flag, not the whole-model selection.
        _triangleFrameRenderer.Render(renderingModel.TriangleFrameShape, drawingArgs, renderingModel.TriangleFrameShape.IsSelected, isLocked);

        _dotShapeRenderer.Render(renderingModel.DotAShape, drawingArgs, isEntireModelSelected,
            renderingModel.DotAShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.DotBShape, drawingArgs, isEntireModelSelected,
            renderingModel.DotBShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.DotCShape, drawingArgs, isEntireModelSelected,
            renderingModel.DotCShape.IsSelected, isLocked);
    }
}
