/*
 * Renders a text drawing when its rendering bounds are visible on the canvas. The text frame is
 * drawn first and then its nine dots, so the dots paint over the frame.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

[Export(InstanceKind.Transitive, typeof(ITextRenderer))]
public sealed class TextRenderer : ITextRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly ITextFrameRenderer _textFrameRenderer;

    public TextRenderer(IDotShapeRenderer dotShapeRenderer, ITextFrameRenderer textFrameRenderer)
    {
        _dotShapeRenderer = dotShapeRenderer;
        _textFrameRenderer = textFrameRenderer;
    }

    /// <summary>
    /// Each dot receives the whole-model selection as isSelected and its own IsSelected as
    /// isActive. Selecting the whole model shows every dot as a small selected dot. A dot selected
    /// on its own is drawn as active with its aura and triangles. Lock state is passed through
    /// unchanged.
    /// </summary>
    public void Render(ITextRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        var isLocked = renderingModel.IsLocked;
        // Skips all drawing, frame and dots alike, when the bounds are off-canvas.
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        var isEntireModelSelected = renderingModel.IsEntireModelSelected();

        // The frame uses its own IsSelected flag rather than the whole-model selection.
        _textFrameRenderer.Render(renderingModel.TextFrameShape, drawingArgs, renderingModel.TextFrameShape.IsSelected, isLocked);

        _dotShapeRenderer.Render(renderingModel.ADotShape, drawingArgs, isEntireModelSelected,
            renderingModel.ADotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.A1DotShape, drawingArgs, isEntireModelSelected,
            renderingModel.A1DotShape.IsSelected, isLocked);

        _dotShapeRenderer.Render(renderingModel.BDotShape, drawingArgs, isEntireModelSelected,
            renderingModel.BDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.B1DotShape, drawingArgs, isEntireModelSelected,
            renderingModel.B1DotShape.IsSelected, isLocked);

        _dotShapeRenderer.Render(renderingModel.CDotShape, drawingArgs, isEntireModelSelected,
            renderingModel.CDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.C1DotShape, drawingArgs, isEntireModelSelected,
            renderingModel.C1DotShape.IsSelected, isLocked);

        _dotShapeRenderer.Render(renderingModel.DDotShape, drawingArgs, isEntireModelSelected,
            renderingModel.DDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.D1DotShape, drawingArgs, isEntireModelSelected,
            renderingModel.D1DotShape.IsSelected, isLocked);

        // ODotShape is drawn last, so it paints over any overlapping dot drawn before it.
        _dotShapeRenderer.Render(renderingModel.ODotShape, drawingArgs, isEntireModelSelected,
            renderingModel.ODotShape.IsSelected, isLocked);

    }
}
