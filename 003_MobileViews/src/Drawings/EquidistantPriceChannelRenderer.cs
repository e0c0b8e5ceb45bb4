/*
 * Renders a whole equidistant price channel drawing in a fixed order after a visibility check: the
 * aura around the frame, the main three-point line, the additional line, and finally the text.
 * Later calls paint over earlier ones, so the text ends up topmost and the aura lowest. Selection
 * and lock state are read from the model once and handed to both line renderers.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

[Export(typeof(IEquidistantPriceChannelRenderer))]
public sealed class
    EquidistantPriceChannelRenderer : IEquidistantPriceChannelRenderer
{
    private readonly IEquidistantPriceChannelAdditionalLineRenderer _equidistantPriceChannelAdditionalLineRenderer;
    private readonly ILineAuraRenderer _lineAuraRenderer;
    private readonly ITextShapeRenderer _textShapeRenderer;
    private readonly IThreePointsLineRenderer _threePointsLineRenderer;

    public EquidistantPriceChannelRenderer(
        IThreePointsLineRenderer threePointsLineRenderer,
        IEquidistantPriceChannelAdditionalLineRenderer equidistantPriceChannelAdditionalLineRenderer,
        ITextShapeRenderer textShapeRenderer,
        ILineAuraRenderer lineAuraRenderer)
    {
        _threePointsLineRenderer = threePointsLineRenderer;
        _equidistantPriceChannelAdditionalLineRenderer = equidistantPriceChannelAdditionalLineRenderer;
        _textShapeRenderer = textShapeRenderer;
        _lineAuraRenderer = lineAuraRenderer;
    }

    public void Render(
        IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel,
        in DrawingsRendererArgs drawingArgs)
    {
        // Skips all drawing when the model's RenderingBounds do not touch the visible canvas, so
        // none of the steps below run.
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(equidistantPriceChannelRenderingModel.RenderingBounds))
            return;

        // Computed once and shared by both line renderers, so they agree on whole-drawing
        // selection.
        var isEntireModelSelected = equidistantPriceChannelRenderingModel.IsEntireModelSelected();
        var isLocked = equidistantPriceChannelRenderingModel.IsLocked;

        // The aura uses the frame shape's own IsSelected rather than the whole-model flag, and it
        // is drawn first so the lines sit on top of it.
        _lineAuraRenderer.Render(
            drawingArgs.PixelCanvas,
            equidistantPriceChannelRenderingModel.FrameShape,
            equidistantPriceChannelRenderingModel.FrameShape.IsSelected,
            isLocked);

        _threePointsLineRenderer.Render(
            equidistantPriceChannelRenderingModel.MainThreePointsLineModel,
            isEntireModelSelected,
            drawingArgs,
            isLocked);

        _equidistantPriceChannelAdditionalLineRenderer.Render(
            equidistantPriceChannelRenderingModel.AdditionalLineModel,
            isEntireModelSelected,
            drawingArgs,
            isLocked);

        // Text goes last and takes no selection or lock state.
        _textShapeRenderer.Render(equidistantPriceChannelRenderingModel.TextShape, drawingArgs);
    }

    void IEquidistantPriceChannelRenderer.Render(
        IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel,
        in DrawingsRendererArgs drawingsRendererArgs) =>
        Render(equidistantPriceChannelRenderingModel, drawingsRendererArgs);
}
