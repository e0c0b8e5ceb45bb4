/*
 * Paints a selected drawing's axis markers in two stages: shaded spans first, then a label and
 * guide line for each anchor, so the lines and labels lie over the shading. Vertical anchors shade
 * the x axis by their X values, and horizontal anchors shade the y axis by their Y values.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.AxisAnchors;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.DrawingCrosshair;

/// <summary>
/// The axis side of a selected drawing: the span between its outermost points is shaded on each
/// axis (when it has at least two), then each point gets its label and guide line.
/// </summary>
[Export<IDrawingCrosshairRenderer>(InstanceKind.Transient)]
public sealed class DrawingCrosshairRenderer : IDrawingCrosshairRenderer
{
    private readonly IAxisAuraRenderer _axisAuraRenderer;
    private readonly IHorizontalLineRenderer _horizontalLineRenderer;
    private readonly IVerticalLineRenderer _verticalLineRenderer;

    public DrawingCrosshairRenderer(IVerticalLineRenderer verticalLineRenderer, IHorizontalLineRenderer horizontalLineRenderer, IAxisAuraRenderer axisAuraRenderer)
    {
        _verticalLineRenderer = verticalLineRenderer;
        _horizontalLineRenderer = horizontalLineRenderer;
        _axisAuraRenderer = axisAuraRenderer;
    }

    public void Render(in DrawingsRendererArgs drawingArgs,
        IReadOnlyCollection<IVerticalAnchorModel> verticalAnchors,
        IReadOnlyCollection<IHorizontalAnchorModel> horizontalAnchors,
        float holeRadius)
    {
        // Crosshair anchors are left out of the span so it covers only the drawing's own points,
        // but they still get their lines in the loops below.
        var drawingVerticalAnchors = verticalAnchors.Where(anchor => anchor.AnchorKind is not AnchorKind.Crosshair).ToArray();
        // A span needs at least two points. Example: X values 120, 80 and 200 shade from 80 to
        // 200, in the colour of the first anchor in the list.
        if (drawingVerticalAnchors.Length > 1)
        {
            _axisAuraRenderer.Render(drawingArgs,
                drawingVerticalAnchors.Min(anchor => anchor.Coordinates.X),
                drawingVerticalAnchors.Max(anchor => anchor.Coordinates.X),
                isXAxis: true,
                drawingVerticalAnchors[0].Argb);
        }

        var drawingHorizontalAnchors = horizontalAnchors.Where(anchor => anchor.AnchorKind is not AnchorKind.Crosshair).ToArray();
        if (drawingHorizontalAnchors.Length > 1)
        {
            _axisAuraRenderer.Render(drawingArgs,
                drawingHorizontalAnchors.Min(anchor => anchor.Coordinates.Y),
                drawingHorizontalAnchors.Max(anchor => anchor.Coordinates.Y),
                isXAxis: false,
                drawingHorizontalAnchors[0].Argb);
        }

        // holeRadius is passed unchanged to each line renderer.
        foreach (var anchor in verticalAnchors)
            _verticalLineRenderer.Render(drawingArgs, anchor, holeRadius);

        foreach (var anchor in horizontalAnchors)
            _horizontalLineRenderer.Render(drawingArgs, anchor, holeRadius);
    }
}
