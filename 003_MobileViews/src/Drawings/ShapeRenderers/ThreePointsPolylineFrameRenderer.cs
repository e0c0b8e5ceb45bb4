/*
 * Turns the three pixel points into one path and strokes it. When the polyline is selected the
 * halo is stroked first and the line over it, so the line stays visible.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// The open polyline A–B–C, with its halo under it when selected.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IThreePointsPolylineFrameRenderer))]
public sealed class ThreePointsPolylineFrameRenderer : IThreePointsPolylineFrameRenderer
{
    public void Render(LineParameters lineParameters, PixelCoordinates a, PixelCoordinates b, PixelCoordinates c,
        in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked)
    {
        var canvas = drawingArgs.PixelCanvas;
        // The points go into the path in A, B, C order, which is the order the segments join.
        var path = new[] { a.ToPointF(), b.ToPointF(), c.ToPointF() };

        if (isSelected)
        {
            var auraPaintKey = DrawingPaintKeys.Aura(lineParameters, isLocked);
            canvas.DrawPath(path, in auraPaintKey);
        }

        // The line is drawn whether or not the polyline is selected.
        var linePaintKey = DrawingPaintKeys.Line(lineParameters);
        canvas.DrawPath(path, in linePaintKey);
    }
}
