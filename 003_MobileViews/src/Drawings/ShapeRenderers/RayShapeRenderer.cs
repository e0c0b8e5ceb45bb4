/*
 * Draws a ray shape by finding where it meets the canvas edge, clipping that segment to the
 * canvas, and painting the halo and then the line with the same ends.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// Draws a ray from its start along its direction to the edge of the canvas. A selected ray gets
/// its halo under it.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IRayShapeRenderer))]
public sealed class RayShapeRenderer : IRayShapeRenderer
{
    public void Render(IRayShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked)
    {
        var canvas = drawingArgs.PixelCanvas;
        var rayEnd = CalculateRayEndPixelCoordinatesService.CalculateRayEndPixelCoordinates(shape.StartPixelCoordinates, shape.Direction, canvas);
        // With no edge point, nothing is drawn, halo included.
        if (rayEnd is null)
            return;

        // The ray's segment is clipped as well; a null end means no visible part, so the ray is
        // skipped.
        var (start, end) = LinearDrawingCuttingService.AdjustLine(shape.StartPixelCoordinates, rayEnd.Value, canvas);
        if (start is null || end is null)
            return;

        // The halo is drawn before the line so that the line paints over it.
        if (isSelected)
        {
            var auraPaintKey = DrawingPaintKeys.Aura(shape.LineParameters, isLocked);
            canvas.DrawLine(start.Value.X.ToFloat(), start.Value.Y.ToFloat(), end.Value.X.ToFloat(), end.Value.Y.ToFloat(), in auraPaintKey);
        }

        var linePaintKey = DrawingPaintKeys.Line(shape.LineParameters);
        canvas.DrawLine(start.Value.X.ToFloat(), start.Value.Y.ToFloat(), end.Value.X.ToFloat(), end.Value.Y.ToFloat(), in linePaintKey);
    }
}
