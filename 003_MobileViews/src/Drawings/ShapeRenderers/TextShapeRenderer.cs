using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// Draws a label next to its anchor pixel: the alignments put the text left of, centred on or
/// right of the anchor and above, on or below it, kept OffsetRadiusInPixels away. A label without
/// its own colour takes the axis label colour.
/// </summary>
[Export(InstanceKind.Transitive, typeof(ITextShapeRenderer))]
public sealed class TextShapeRenderer : ITextShapeRenderer
{
    private const int TextSizeInDiu = 11;

    public void Render(ITextShape shape, in DrawingsRendererArgs drawingArgs)
    {
        if (!shape.IsVisible || string.IsNullOrEmpty(shape.Text))
            return;

        var canvas = drawingArgs.PixelCanvas;
        var argb = shape.Argb ?? drawingArgs.ChartColorConfiguration.AxisLabelForeground;
        var paintKey = new PaintKey(argb, fillType: FillType.Fill, textSize: TextSizeInDiu.ToPixelsFloat());

        var textBounds = canvas.GetMaxTextBounds(shape.Text, in paintKey);
        var width = textBounds.Width.ToFloat();
        var height = textBounds.Height.ToFloat();
        var offset = shape.OffsetRadiusInPixels;
        var anchorX = shape.PixelCoordinates.X.ToFloat();
        var anchorY = shape.PixelCoordinates.Y.ToFloat();

        var x = shape.HorizontalAlignment switch
        {
            TextShapeHorizontalAlignment.Left => anchorX - offset - width,
            TextShapeHorizontalAlignment.Right => anchorX + offset,
            _ => anchorX - width / 2
        };

        // The text is drawn from its baseline.
        var y = shape.VerticalAlignment switch
        {
            TextShapeVerticalAlignment.Above => anchorY - offset,
            TextShapeVerticalAlignment.Below => anchorY + offset + height,
            _ => anchorY + height / 2
        };

        canvas.DrawText(shape.Text, x, y, in paintKey);
    }
}
