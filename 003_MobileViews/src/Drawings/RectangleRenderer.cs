/*
 * Draws one rectangle drawing through an injected frame renderer and dot renderer, after checking
 * that its RenderingBounds are visible on the canvas.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// A rectangle drawing: the rectangle, then its four corner dots on top.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IRectangleRenderer))]
public sealed class RectangleRenderer : IRectangleRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly IRectangleFrameRenderer _rectangleFrameRenderer;

    public RectangleRenderer(IRectangleFrameRenderer rectangleFrameRenderer, IDotShapeRenderer dotShapeRenderer)
    {
        _rectangleFrameRenderer = rectangleFrameRenderer;
        _dotShapeRenderer = dotShapeRenderer;
    }

    public void Render(IRectangleRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        // isEntireModelSelected is true when any part is the selected shape; it drives the dots
        // only, while the frame gets its own IsSelected.
        var isEntireModelSelected = renderingModel.SelectedShape is not null;
        var isLocked = renderingModel.IsLocked;

        // The frame goes first, so the four dots are painted on top of its edges.
        _rectangleFrameRenderer.Render(renderingModel.RectangleFrameShape, drawingArgs, renderingModel.RectangleFrameShape.IsSelected, isLocked);

        // Every dot receives the same selection and lock flags; only the active flag, taken from
        // the dot's own IsSelected, differs between them.
        _dotShapeRenderer.Render(renderingModel.ADotShape, drawingArgs, isEntireModelSelected, renderingModel.ADotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.BDotShape, drawingArgs, isEntireModelSelected, renderingModel.BDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.CDotShape, drawingArgs, isEntireModelSelected, renderingModel.CDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.DDotShape, drawingArgs, isEntireModelSelected, renderingModel.DDotShape.IsSelected, isLocked);
    }
}
