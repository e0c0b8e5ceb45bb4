/*
 * Renders a risk/reward drawing with a frame renderer for the two zones, a dot renderer for the
 * handles and a bubble renderer for the labels, in that paint order. Later calls paint over
 * earlier ones, which keeps the dots and bubbles visible over the zones.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// A risk/reward drawing, once its size is known: the reward and risk zones, the handle dots over
/// them, then the bubbles with the pips on top.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IRiskRewardRenderer))]
public sealed class RiskRewardRenderer : IRiskRewardRenderer
{
    private readonly IBubbleShapeRenderer _bubbleShapeRenderer;
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly IRectangleFrameRenderer _rectangleFrameRenderer;

    public RiskRewardRenderer(IRectangleFrameRenderer rectangleFrameRenderer, IDotShapeRenderer dotShapeRenderer, IBubbleShapeRenderer bubbleShapeRenderer)
    {
        _rectangleFrameRenderer = rectangleFrameRenderer;
        _dotShapeRenderer = dotShapeRenderer;
        _bubbleShapeRenderer = bubbleShapeRenderer;
    }

    public void Render(IRiskRewardRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        // Nothing is drawn until the model reports IsReadyForRendering; because || short-circuits,
        // the canvas visibility check runs only once the model is ready.
        if (!renderingModel.IsReadyForRendering || !drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        var isEntireModelSelected = renderingModel.SelectedShape is not null;
        var isLocked = renderingModel.IsLocked;

        // Both zones use the rectangle frame renderer, each with its own selection flag and the
        // drawing's shared lock flag.
        _rectangleFrameRenderer.Render(renderingModel.RewardFrameShape, drawingArgs, renderingModel.RewardFrameShape.IsSelected, isLocked);
        _rectangleFrameRenderer.Render(renderingModel.RiskFrameShape, drawingArgs, renderingModel.RiskFrameShape.IsSelected, isLocked);

        // The dots share the whole-drawing selection and lock flags; ADotShape, A1DotShape,
        // BDotShape and CDotShape each pass their own IsSelected as the active flag.
        _dotShapeRenderer.Render(renderingModel.ADotShape, drawingArgs, isEntireModelSelected, renderingModel.ADotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.A1DotShape, drawingArgs, isEntireModelSelected, renderingModel.A1DotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.BDotShape, drawingArgs, isEntireModelSelected, renderingModel.BDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.CDotShape, drawingArgs, isEntireModelSelected, renderingModel.CDotShape.IsSelected, isLocked);

        // Bubbles take no selection or lock state and are drawn last.
        _bubbleShapeRenderer.Render(renderingModel.RewardBubbleShape, drawingArgs);
        _bubbleShapeRenderer.Render(renderingModel.RiskBubbleShape, drawingArgs);
    }
}
