/*
 * Draws a visible arrow shape as one path from its left point through its top point to its right
 * point, stroked in the shape's colour and width with alpha taken from its opacity percentage.
 */
using Core.Container;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings.ShapeRenderers;

[Export(InstanceKind.Transitive, typeof(IArrowRender))]
public sealed class ArrowRender : IArrowRender
{
    public void Render(IArrowShape shape, in DrawingsRendererArgs drawingArgs)
    {
        if (!shape.IsVisible)
            return;

        // The point order sets the path: left to top, then top to right.
        var path = new[] { shape.LeftPointPixelCoordinates.ToPointF(), shape.TopPointPixelCoordinates.ToPointF(), shape.RightPixelCoordinates.ToPointF() };

        DrawMainPath(shape, drawingArgs, path);
    }

    private static void DrawMainPath(IArrowShape shape, DrawingsRendererArgs drawingArgs, PointF[] path)
    {
        // Same alpha formula as the arc fill: 80 percent gives 80 * 255 / 100 = 204. Values
        // outside 0–100 overflow the checked byte cast.
        var paint = new PaintKey(shape.Argb.WithAlpha(checked((byte)(shape.OpacityPercent * 255 / 100))), (float)shape.WidthInDiu.ToPixels());
        drawingArgs.PixelCanvas.DrawPath(path, paint);
    }
}
