/*
 * Draws a vertical anchor marker: a rounded label holding the anchor text and, for every kind
 * except crosshair, a dotted vertical line from the top down to the label with a gap around the
 * anchor point. Sizes come from IChartDimensions in DIU and are converted to pixels on each call.
 * CrosshairLineHelper turns the canvas height, X-axis height, paddings and measured text into the
 * label rectangle and the text origin.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Drawings.AxisAnchors;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings.DrawingCrosshair;

/// <summary>
/// Registered as a single shared instance, and it keeps no per-draw state; only the dimension
/// source is stored.
/// </summary>
[Export<IVerticalLineRenderer>(InstanceKind.Single)]
public sealed class VerticalLineRenderer : IVerticalLineRenderer
{
    private readonly IChartDimensions _chartDimensions;

    public VerticalLineRenderer(IChartDimensions chartDimensions)
    {
        _chartDimensions = chartDimensions;
    }

    public void Render(in DrawingsRendererArgs drawingArgs, IVerticalAnchorModel anchorModel, float holeRadius)
    {
        // Nothing is drawn for an anchor without text, nor for the axis-number anchor kinds.
        if (anchorModel.Text is null)
            return;

        if (anchorModel.AnchorKind is AnchorKind.XAxisNumber or AnchorKind.YAxisNumber)
            return;

        var canvas = drawingArgs.PixelCanvas;
        var colorConfiguration = drawingArgs.ChartColorConfiguration;

        var x = anchorModel.Coordinates.X.ToFloat();
        var y = anchorModel.Coordinates.Y.ToFloat();

        var cornerRadius = _chartDimensions.GetAnchorCornerRadiusInDiu().ToPixelsFloat();
        var horizontalPadding = _chartDimensions.GetAnchorHorizontalPaddingInDiu().ToPixelsFloat();
        var verticalPadding = _chartDimensions.GetAnchorVerticalPaddingInDiu().ToPixelsFloat();
        var xAxisHeight = _chartDimensions.GetXAxisHeightInDiu().ToPixelsFloat();
        var yAxisWidth = _chartDimensions.GetYAxisWidthInDiu().ToPixelsFloat();
        var topOffset = _chartDimensions.GetAnchorTopOffsetInDiu().ToPixelsFloat();
        var anchorTextSize = _chartDimensions.GetAnchorTextSize().ToPixelsFloat();

        // Anchors whose x falls in the Y-axis strip at the right edge are skipped. Example: width
        // 400 and axis 60 px, so any x above 340 returns.
        if (x > canvas.Width - yAxisWidth)
            return;

        var borderColor = anchorModel.Argb;
        var strokeWidth = 1.ToPixels().ToFloat();
        var borderPaintKey = new PaintKey(borderColor, strokeWidth, FillType.Stroke);
        var rectPaintKey = new PaintKey(colorConfiguration.Background, fillType: FillType.Fill);
        var textPaintKey = new PaintKey(borderColor, fillType: FillType.Fill, textSize: anchorTextSize);

        var maxTextBounds = canvas.GetMaxTextBounds(anchorModel.Text, in textPaintKey);

        var rectBounds = CrosshairLineHelper.GetXAxisAnchorBounds(
            x,
            canvas.Height,
            xAxisHeight,
            topOffset,
            verticalPadding,
            horizontalPadding,
            in maxTextBounds);

        var (textX, textY) = CrosshairLineHelper.GetTextCoordinates(horizontalPadding, verticalPadding, rectBounds, in maxTextBounds);

        if (anchorModel.AnchorKind is not AnchorKind.Crosshair)
        {
            var dottedPaintKey = new PaintKey(
                borderColor,
                strokeWidth,
                FillType.Stroke,
                false,
                lineType: LineType.Dot());

            var rectTop = rectBounds.Top.ToFloat();

            // The two dotted pieces leave a gap of twice holeRadius around y, and both ends are
            // kept between 0 and the label top. Example: y 300 and holeRadius 10 give pieces from
            // 0 to 290 and from 310 to the label top.
            var upperBorderTop = (y + holeRadius).MoveCoordinateIntoBounds(0, rectTop);

            var bottomBorderBottom = (y - holeRadius).MoveCoordinateIntoBounds(0, rectTop);

            canvas.DrawPath(x, 0, x, bottomBorderBottom, in dottedPaintKey);
            canvas.DrawPath(x, upperBorderTop, x, rectTop, in dottedPaintKey);
        }

        // Calls run as background fill, then the 1 DIU border, then the text, so each is painted
        // over the one before.
        canvas.DrawRoundRect(rectBounds, cornerRadius, rectPaintKey);
        canvas.DrawRoundRect(rectBounds, cornerRadius, borderPaintKey);
        canvas.DrawText(anchorModel.Text, textX, textY, in textPaintKey);
    }
}
