/*
 * Draws line shapes and the shaded band between two lines. Both methods share GetEnd, so a line
 * extended to the right is drawn and filled out to the same canvas-edge point. When a line is
 * selected, its halo is painted first with the same clipped ends, so the line covers it.
 */
using Core.Container;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.Views.Canvas;
using Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// Draws a line segment clipped to the canvas; a line extended to the right runs on to the canvas
/// edge. A selected line gets its halo under it.
/// </summary>
[Export(InstanceKind.Transitive, typeof(ILineShapeRenderer))]
public sealed class LineShapeRenderer : ILineShapeRenderer
{
    public void Render(ILineShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked)
    {
        var canvas = drawingArgs.PixelCanvas;
        var end = GetEnd(shape, canvas);

        // The segment is clipped to the canvas; a null end means no part is visible, and nothing
        // is drawn, not even the halo.
        var (start, adjustedEnd) = LinearDrawingCuttingService.AdjustLine(shape.StartPixelCoordinates, end, canvas);
        if (start is null || adjustedEnd is null)
            return;

        if (isSelected)
        {
            var auraPaintKey = DrawingPaintKeys.Aura(shape.LineParameters, isLocked);
            canvas.DrawLine(start.Value.X.ToFloat(), start.Value.Y.ToFloat(), adjustedEnd.Value.X.ToFloat(), adjustedEnd.Value.Y.ToFloat(), in auraPaintKey);
        }

        var linePaintKey = DrawingPaintKeys.Line(shape.LineParameters);
        canvas.DrawLine(start.Value.X.ToFloat(), start.Value.Y.ToFloat(), adjustedEnd.Value.X.ToFloat(), adjustedEnd.Value.Y.ToFloat(), in linePaintKey);
    }

    public void FillBetweenLines(ILineShape line1, ILineShape line2, int opacityPercent, in DrawingsRendererArgs drawingArgs)
    {
        // Zero or negative opacity means no band at all, so the clipping work is skipped.
        if (opacityPercent <= 0)
            return;

        var canvas = drawingArgs.PixelCanvas;
        // The band runs on to the canvas edge if either line is extended, even when only one of
        // them is.
        var extendToEnd = line1.ExtendInfinitelyToRight || line2.ExtendInfinitelyToRight;
        var path = LinearDrawingCuttingService.AdjustFillingBetweenLines(
                line1.StartPixelCoordinates,
                GetEnd(line1, canvas),
                line2.StartPixelCoordinates,
                GetEnd(line2, canvas),
                extendInfinitelyToStart: false,
                extendInfinitelyToEnd: extendToEnd,
                canvas)
            .Select(point => point.ToPointF())
            .ToArray();

        // Fewer than three points after clipping enclose no area, so nothing is filled.
        if (path.Length < 3)
            return;

        // The band takes the colour of the first line.
        var fillPaintKey = new PaintKey(line1.LineParameters.Argb.WithAlpha(DrawingPaintKeys.ToAlpha(opacityPercent)), fillType: FillType.Fill);
        canvas.DrawClosedPath(path, in fillPaintKey);
    }

    /// <summary>
    /// Returns the stored end unless the line extends right; in that case it returns where the ray
    /// from start through end meets the canvas edge, falling back to the stored end when there is
    /// no such point.
    /// </summary>
    private static PixelCoordinates GetEnd(ILineShape shape, IPixelCanvas canvas)
    {
        if (!shape.ExtendInfinitelyToRight)
            return shape.EndPixelCoordinates;

        return CalculateRayEndPixelCoordinatesService.CalculateRayEndPixelCoordinates(shape.StartPixelCoordinates, shape.EndPixelCoordinates, canvas)
               ?? shape.EndPixelCoordinates;
    }
}
