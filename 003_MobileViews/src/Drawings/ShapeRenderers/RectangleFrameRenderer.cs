/*
 * Clips the A and C corners to the canvas, turns them into bounds and paints up to three layers on
 * those bounds. The fill comes first, the halo second and the outline last, so the outline sits on
 * top.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// The rectangle spanned by A and C, clipped to the canvas: its fill, the halo when selected and
/// its outline.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IRectangleFrameRenderer))]
public sealed class RectangleFrameRenderer : IRectangleFrameRenderer
{
    public void Render(IRectangleFrameShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked)
    {
        var canvas = drawingArgs.PixelCanvas;
        var (a, c) = LinearDrawingCuttingService.AdjustRectangle(shape.APixelCoordinates, shape.CPixelCoordinates, canvas);
        // Min and Max make the bounds independent of which corner is which. For example, A = (50,
        // 10) and C = (20, 40) give left 20, top 10, right 50 and bottom 40.
        var bounds = Bounds.CreateByRectCoordinates(Math.Min(a.X, c.X), Math.Min(a.Y, c.Y), Math.Max(a.X, c.X), Math.Max(a.Y, c.Y));

        // The fill is skipped both when there are no fill parameters and when the opacity is zero,
        // so an invisible fill costs no draw call.
        if (shape.FillParameters != null && shape.FillParameters.OpacityPercent > 0)
        {
            var fillPaintKey = DrawingPaintKeys.Fill(shape.FillParameters);
            canvas.DrawRect(in bounds, in fillPaintKey);
        }

        if (isSelected)
        {
            var auraPaintKey = DrawingPaintKeys.Aura(shape.LineParameters, isLocked);
            canvas.DrawRect(in bounds, in auraPaintKey);
        }

        var linePaintKey = DrawingPaintKeys.Line(shape.LineParameters);
        canvas.DrawRect(in bounds, in linePaintKey);
    }
}
