/*
 * Draws half-circle arcs centred on each shape's pixel coordinates and fills the band between two
 * such arcs. Render builds an arc segment for the chosen half, passes it through
 * EllipseDrawingsCuttingService.AdjustArc with the canvas, and strokes the result with the shape's
 * line colour, width and dash. FillBetweenLevels paints the area between the previous shape's
 * radius and this shape's radius in the line colour at the shape's opacity.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

namespace Mobile.Views.Drawings.ShapeRenderers;

[Export(InstanceKind.Transitive, typeof(IArcShapeRenderer))]
public sealed class ArcShapeRenderer : IArcShapeRenderer
{
    /// <summary>
    /// Both the centre and the half come from the current shape. With no previous shape the inner
    /// radius is 0, so the whole half-disc of this radius is filled instead of a ring.
    /// </summary>
    public void FillBetweenLevels(IArcShape? previousShape, IArcShape shape, in DrawingsRendererArgs drawingArgs)
    {
        var canvas = drawingArgs.PixelCanvas;
        var paint = CreateFillPaintKey(shape);

        canvas.FillBetweenArcs(shape.PixelCoordinates.X.ToFloat(), shape.PixelCoordinates.Y.ToFloat(),
            previousShape?.Radius.ToFloat() ?? 0, shape.Radius.ToFloat(), shape.PositiveHalf, paint);
    }

    public void Render(IArcShape shape, in DrawingsRendererArgs drawingArgs)
    {
        var canvas = drawingArgs.PixelCanvas;
        var arcSegment = CreateArcSegment(shape);
        var adjustedArc = EllipseDrawingsCuttingService.AdjustArc(arcSegment, canvas);
        var linePaint = CreateLinePaint(shape.LineParameters);

        canvas.DrawArcs(adjustedArc, linePaint);
    }

    private static ArcSegment CreateArcSegment(IArcShape shape)
    {
        var ellipse = new Ellipse(shape.PixelCoordinates, shape.Radius, shape.Radius);
        // PositiveHalf spans 0 to π radians, and the other half spans −π to 0. The ellipse uses
        // the radius on both axes, so it is a circle.
        var startAngle = shape.PositiveHalf ? 0 : -Math.PI;
        var endAngle = shape.PositiveHalf ? Math.PI : 0;
        var arcSegment = new ArcSegment(ellipse, startAngle, endAngle);

        return arcSegment;
    }

    private static PaintKey CreateLinePaint(LineParameters lineParameters)
    {
        var lineType = GetLineType(lineParameters.Dash);

        return new PaintKey(lineParameters.Argb, (float)lineParameters.WidthInDiu.ToPixels(), lineType: lineType);
    }

    /// <summary>
    /// A dash of 0 keeps the default LineType; any other value is passed to LineType.Dash.
    /// </summary>
    private static LineType GetLineType(int dash) => dash == 0 ? default : LineType.Dash(dash);

    /// <summary>
    /// Maps OpacityPercent to an alpha byte, e.g. 50 gives 50 * 255 / 100 = 127. The checked cast
    /// throws OverflowException for a percentage above 100 or below 0. The paint has stroke width 0
    /// and FillType.Fill.
    /// </summary>
    private static PaintKey CreateFillPaintKey(IArcShape shape) =>
        new(shape.LineParameters.Argb.WithAlpha(checked((byte)(shape.OpacityPercent * 255 / 100))), 0, FillType.Fill);
}
