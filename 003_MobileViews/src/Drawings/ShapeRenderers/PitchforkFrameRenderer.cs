/*
 * Draws a pitchfork frame as up to three clipped segments. When selected it draws them twice,
 * first with the aura paint and then with the line paint, so the line sits on top of its halo. The
 * median ray's end is computed once per call and shared by both passes.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.Views.Canvas;
using Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// The frame of a pitchfork: the optional A–B segment, the B–C segment and the median ray from X
/// along the pitchfork's direction to the canvas edge, each with its halo when selected.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IPitchforkFrameRenderer))]
public sealed class PitchforkFrameRenderer : IPitchforkFrameRenderer
{
    public void Render(IPitchforkFrameShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked)
    {
        var canvas = drawingArgs.PixelCanvas;
        // This is null when the ray from X along Direction finds no canvas edge point; the median
        // is then left out, while the other segments are still drawn.
        var rayEnd = CalculateRayEndPixelCoordinatesService.CalculateRayEndPixelCoordinates(shape.XPixelCoordinates, shape.Direction, canvas);

        if (isSelected)
        {
            var auraPaintKey = DrawingPaintKeys.Aura(shape.LineParameters, isLocked);
            DrawSegments(canvas, shape, rayEnd, auraPaintKey);
        }

        var linePaintKey = DrawingPaintKeys.Line(shape.LineParameters);
        DrawSegments(canvas, shape, rayEnd, linePaintKey);
    }

    private static void DrawSegments(IPixelCanvas canvas, IPitchforkFrameShape shape, PixelCoordinates? rayEnd, PaintKey paintKey)
    {
        // The A–B segment is drawn only when the shape asks for it; B–C is always attempted.
        if (shape.DrawABLine)
        {
            DrawSegment(canvas, shape.APixelCoordinates, shape.BPixelCoordinates, paintKey);
        }

        DrawSegment(canvas, shape.BPixelCoordinates, shape.CPixelCoordinates, paintKey);

        if (rayEnd.HasValue)
        {
            DrawSegment(canvas, shape.XPixelCoordinates, rayEnd.Value, paintKey);
        }
    }

    private static void DrawSegment(IPixelCanvas canvas, PixelCoordinates start, PixelCoordinates end, PaintKey paintKey)
    {
        // A segment wholly off the canvas clips to null and is skipped on its own, without
        // affecting the others.
        var (adjustedStart, adjustedEnd) = LinearDrawingCuttingService.AdjustLine(start, end, canvas);
        if (adjustedStart is null || adjustedEnd is null)
            return;

        canvas.DrawLine(adjustedStart.Value.X.ToFloat(), adjustedStart.Value.Y.ToFloat(), adjustedEnd.Value.X.ToFloat(), adjustedEnd.Value.Y.ToFloat(), in paintKey);
    }
}
