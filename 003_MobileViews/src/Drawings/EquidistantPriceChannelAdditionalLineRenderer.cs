/*
 * Draws the additional line of an equidistant price channel: the line shape first, then the dot
 * marker at its middle, so the marker is painted over the line. The public Render and the explicit
 * interface member share this one path.
 */
using Core.Container;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings;

[Export(typeof(IEquidistantPriceChannelAdditionalLineRenderer))]
public sealed class EquidistantPriceChannelAdditionalLineRenderer : IEquidistantPriceChannelAdditionalLineRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly ILineShapeRenderer _lineShapeRenderer;

    public EquidistantPriceChannelAdditionalLineRenderer(
        ILineShapeRenderer lineShapeRenderer,
        IDotShapeRenderer dotShapeRenderer)
    {
        _lineShapeRenderer = lineShapeRenderer;
        _dotShapeRenderer = dotShapeRenderer;
    }

    public void Render(
        IEquidistantPriceChannelAdditionalLineModel model,
        bool isSelected,
        in DrawingsRendererArgs drawingArgs,
        bool isLocked)
    {
        // The third argument is always false here, whatever isSelected is; only isLocked is passed
        // on from the caller.
        _lineShapeRenderer.Render(model.LineShape, drawingArgs, false, isLocked);

        // The marker gets two flags: isSelected from the caller and the marker's own IsSelected.
        _dotShapeRenderer.Render(
            model.MiddleMarkerShape,
            drawingArgs,
            isSelected,
            model.MiddleMarkerShape.IsSelected,
            isLocked);
    }

    /// <summary>
    /// Explicit interface member that forwards to the public Render, so calls by either route
    /// behave the same.
    /// </summary>
    void IEquidistantPriceChannelAdditionalLineRenderer.Render(
        IEquidistantPriceChannelAdditionalLineModel model,
        bool isSelected,
        in DrawingsRendererArgs drawingArgs,
        bool isLocked) =>
        Render(model, isSelected, drawingArgs, isLocked);
}
