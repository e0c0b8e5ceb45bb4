/*
 * Draws one ellipse drawing per call by handing its parts to two injected shape renderers, after a
 * visibility check against the canvas. The frame is drawn before the dots so the dots paint over
 * it. Every dot receives the same whole-drawing selection flag and lock flag, and its own
 * IsSelected as its active flag.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// An ellipse drawing: the ellipse, then its four corner dots on top.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IEllipseRenderer))]
public sealed class EllipseRenderer : IEllipseRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly IEllipseFrameRenderer _ellipseFrameRenderer;

    public EllipseRenderer(IEllipseFrameRenderer ellipseFrameRenderer, IDotShapeRenderer dotShapeRenderer)
    {
        _ellipseFrameRenderer = ellipseFrameRenderer;
        _dotShapeRenderer = dotShapeRenderer;
    }

    public void Render(IEllipseRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        // Skips all drawing when RenderingBounds lies off the canvas, so no child renderer is
        // called for an off-screen ellipse.
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        // The whole drawing counts as selected when any of its parts is the selected shape; the
        // frame, by contrast, is passed only its own IsSelected.
        var isEntireModelSelected = renderingModel.SelectedShape is not null;
        var isLocked = renderingModel.IsLocked;

        _ellipseFrameRenderer.Render(renderingModel.EllipseFrameShape, drawingArgs, renderingModel.EllipseFrameShape.IsSelected, isLocked);

        _dotShapeRenderer.Render(renderingModel.ADotShape, drawingArgs, isEntireModelSelected, renderingModel.ADotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.BDotShape, drawingArgs, isEntireModelSelected, renderingModel.BDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.CDotShape, drawingArgs, isEntireModelSelected, renderingModel.CDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.DDotShape, drawingArgs, isEntireModelSelected, renderingModel.DDotShape.IsSelected, isLocked);
    }
}
