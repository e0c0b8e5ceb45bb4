/*
 * Lays a bubble out in two passes over the same sections. The first pass measures text and images
 * to size the box; the second draws them left to right at a running x. The box is drawn in the
 * tools panel background colour before its contents, and both passes use one text paint, so
 * measured and drawn text widths agree.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings;

/// <summary>
/// A bubble: a rounded box centred above its anchor pixel holding its sections side by side, each
/// an icon and a text in the order the section asks for. Paddings, corner radius and height come
/// from the chart dimensions.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IBubbleShapeRenderer))]
public sealed class BubbleShapeRenderer : IBubbleShapeRenderer
{
    private readonly IChartDimensions _chartDimensions;

    public BubbleShapeRenderer(IChartDimensions chartDimensions)
    {
        _chartDimensions = chartDimensions;
    }

    public void Render(IBubbleShape shape, in DrawingsRendererArgs drawingArgs)
    {
        var sections = shape.Sections;
        // A null or empty section list draws nothing, not even the background box.
        if (sections == null || sections.Length == 0)
            return;

        var canvas = drawingArgs.PixelCanvas;
        var textPaintKey = new PaintKey(shape.TextColor, fillType: FillType.Fill, textSize: _chartDimensions.GetAnchorTextSize().ToPixelsFloat());
        var horizontalPadding = _chartDimensions.GetBubbleHorizontalPaddingInDiu().ToPixelsFloat();
        var verticalPadding = _chartDimensions.GetBubbleVerticalPaddingInDiu().ToPixelsFloat();

        var contentWidth = 0f;
        var contentHeight = 0f;
        foreach (var section in sections)
        {
            // Empty text adds zero size, so a section may consist of an image only.
            var textBounds = string.IsNullOrEmpty(section.Text) ? Bounds.Empty : canvas.GetBubbleTextBounds(section.Text, in textPaintKey);
            contentWidth += textBounds.Width.ToFloat() + canvas.GetImageWidth(section.Image);
            contentHeight = Math.Max(contentHeight, Math.Max(textBounds.Height.ToFloat(), canvas.GetImageHeight(section.Image)));
        }

        // Padding goes between sections and on both outer sides. Example: text widths 40 and 30,
        // image widths 16 and 0 and padding 8 give 86, then 94 here, and 110 as the width.
        contentWidth += horizontalPadding * (sections.Length - 1);
        // The height coefficient scales only the content height; the vertical paddings are added
        // unscaled.
        var height = contentHeight * _chartDimensions.GetBubbleHeightCoefficient() + 2 * verticalPadding;
        var width = contentWidth + 2 * horizontalPadding;

        var anchorX = shape.PixelCoordinates.X.ToFloat();
        var anchorY = shape.PixelCoordinates.Y.ToFloat();
        // The box is centred horizontally on the anchor and sits entirely above it, with its
        // bottom edge on the anchor's y.
        var bounds = Bounds.CreateByCoordinateAndSize(anchorX - width / 2, anchorY - height, width, height);

        var backgroundPaintKey = new PaintKey(drawingArgs.ChartColorConfiguration.ToolsPanelBackground, fillType: FillType.Fill);
        canvas.DrawRoundRect(in bounds, _chartDimensions.GetBubbleCornerRadiusInDiu().ToPixelsFloat(), in backgroundPaintKey);

        var x = bounds.Left.ToFloat() + horizontalPadding;
        var centerY = (bounds.Top + bounds.Height / 2).ToFloat();
        foreach (var section in sections)
        {
            if (section.ImageFirst)
            {
                x = DrawImage(canvas, section, x, centerY, textPaintKey);
                x = DrawText(canvas, section, x, centerY, textPaintKey);
            }
            else
            {
                x = DrawText(canvas, section, x, centerY, textPaintKey);
                x = DrawImage(canvas, section, x, centerY, textPaintKey);
            }

            // The padding added after each section mirrors the measuring pass, so in the example
            // above x ends at the box's right edge, left + 110.
            x += horizontalPadding;
        }
    }

    private static float DrawText(IPixelCanvas canvas, Mobile.Domain.Drawings.IBubbleSection section, float x, float centerY, PaintKey paintKey)
    {
        if (string.IsNullOrEmpty(section.Text))
            return x;

        // Re-measuring with the same paint as the sizing pass gives the width the box reserved,
        // and adding half the height to centerY centres the text vertically.
        var textBounds = canvas.GetBubbleTextBounds(section.Text, in paintKey);
        // The text is drawn from its baseline.
        canvas.DrawText(section.Text, x, centerY + textBounds.Height.ToFloat() / 2, in paintKey);
        return x + textBounds.Width.ToFloat();
    }

    private static float DrawImage(IPixelCanvas canvas, Mobile.Domain.Drawings.IBubbleSection section, float x, float centerY, PaintKey paintKey)
    {
        var imageWidth = canvas.GetImageWidth(section.Image);
        // An image width of zero or less draws nothing and leaves x unchanged.
        if (imageWidth <= 0)
            return x;

        canvas.DrawImage(section.Image, x, centerY - canvas.GetImageHeight(section.Image) / 2, in paintKey);
        return x + imageWidth;
    }
}
