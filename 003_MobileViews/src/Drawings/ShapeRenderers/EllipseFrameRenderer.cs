/*
 * Takes the two corner pixels A and C, derives the ellipse's centre and half-extents, samples 96
 * points around it into one array, then draws that same closed path up to three times with paints
 * from DrawingPaintKeys.
 */
using Core.Container;
using Core.Tools.Chart;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// The ellipse inscribed in the rectangle spanned by A and C: its fill, the halo when selected and
/// its outline, drawn as a closed polygon fine enough to look round.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IEllipseFrameRenderer))]
public sealed class EllipseFrameRenderer : IEllipseFrameRenderer
{
    private const int SegmentCount = 96;

    public void Render(IEllipseFrameShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked)
    {
        var canvas = drawingArgs.PixelCanvas;
        var a = shape.APixelCoordinates;
        var c = shape.CPixelCoordinates;
        var centerX = (a.X + c.X) / 2;
        var centerY = (a.Y + c.Y) / 2;
        // Abs keeps the radii positive whichever corner A is; e.g. A (10,40) and C (50,20) give
        // centre (30,30), radii 20 and 10.
        var radiusX = Math.Abs(c.X - a.X) / 2;
        var radiusY = Math.Abs(c.Y - a.Y) / 2;

        var path = new PointF[SegmentCount];
        for (var i = 0; i < SegmentCount; i++)
        {
            // Angles step by 2π/96 from 0 and stop short of 2π, because the closed path joins the
            // last point back to the first.
            var angle = 2 * Math.PI * i / SegmentCount;
            path[i] = new PointF((float)(centerX + radiusX * Math.Cos(angle)), (float)(centerY + radiusY * Math.Sin(angle)));
        }

        if (shape.FillParameters != null && shape.FillParameters.OpacityPercent > 0)
        {
            var fillPaintKey = DrawingPaintKeys.Fill(shape.FillParameters);
            canvas.DrawClosedPath(path, in fillPaintKey);
        }

        // Drawing order matters: the fill goes first and the wider halo next, so the outline ends
        // up on top of both.
        if (isSelected)
        {
            var auraPaintKey = DrawingPaintKeys.Aura(shape.LineParameters, isLocked);
            canvas.DrawClosedPath(path, in auraPaintKey);
        }

        var linePaintKey = DrawingPaintKeys.Line(shape.LineParameters);
        canvas.DrawClosedPath(path, in linePaintKey);
    }
}
