/*
 * Carries one risk/reward level to the price axis as a solid line and a filled label. It shares
 * the box geometry of the plain horizontal anchor through CrosshairLineHelper but inverts the
 * colours: the box is in the level's colour, the text in the chart background, and there is no
 * border.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Drawings.AxisAnchors;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings.DrawingCrosshair;

/// <summary>
/// A level of a risk/reward drawing (entry, stop or target) carried to the price axis: a thin solid
/// line in the level's colour from the anchor to the axis, and the label on the axis filled with
/// that colour.
/// </summary>
[Export<IRiskRewardHorizontalLineRenderer>(InstanceKind.Single)]
public sealed class RiskRewardHorizontalLineRenderer : IRiskRewardHorizontalLineRenderer
{
    private readonly IChartDimensions _chartDimensions;

    public RiskRewardHorizontalLineRenderer(IChartDimensions chartDimensions)
    {
        _chartDimensions = chartDimensions;
    }

    public void Render(in DrawingsRendererArgs drawingArgs, IHorizontalAnchorModel anchorModel)
    {
        // No text means no line and no label.
        if (anchorModel.Text is null)
            return;

        var canvas = drawingArgs.PixelCanvas;
        var x = anchorModel.Coordinates.X.ToFloat();
        var y = anchorModel.Coordinates.Y.ToFloat();

        var xAxisHeight = _chartDimensions.GetXAxisHeightInDiu().ToPixelsFloat();
        // Both ends are checked: a y above the canvas top or inside the bottom x-axis strip draws
        // nothing.
        if (y < 0 || y > canvas.Height - xAxisHeight)
            return;

        var cornerRadius = _chartDimensions.GetAnchorCornerRadiusInDiu().ToPixelsFloat();
        var horizontalPadding = _chartDimensions.GetAnchorHorizontalPaddingInDiu().ToPixelsFloat();
        var verticalPadding = _chartDimensions.GetAnchorVerticalPaddingInDiu().ToPixelsFloat();
        var yAxisWidth = _chartDimensions.GetYAxisWidthInDiu().ToPixelsFloat();
        var leftOffset = _chartDimensions.GetAnchorLeftOffsetInDiu().ToPixelsFloat();
        var anchorTextSize = _chartDimensions.GetAnchorTextSize().ToPixelsFloat();

        var linePaintKey = new PaintKey(anchorModel.Argb, 1.ToPixels().ToFloat(), FillType.Stroke);
        var rectPaintKey = new PaintKey(anchorModel.Argb, fillType: FillType.Fill);
        var textPaintKey = new PaintKey(drawingArgs.ChartColorConfiguration.Background, fillType: FillType.Fill, textSize: anchorTextSize);

        // The text is measured with the background-coloured paint it will be drawn with, and the
        // box and text origin both come from those bounds.
        var maxTextBounds = canvas.GetMaxTextBounds(anchorModel.Text, in textPaintKey);
        var rectBounds = CrosshairLineHelper.GetYAxisAnchorBounds(y, canvas.Width, yAxisWidth, leftOffset, verticalPadding, horizontalPadding, in maxTextBounds);
        var (textX, textY) = CrosshairLineHelper.GetTextCoordinates(horizontalPadding, verticalPadding, rectBounds, in maxTextBounds);

        var rectLeft = rectBounds.Left.ToFloat();
        // The line only runs rightwards to the box, so an anchor at or to the right of the box's
        // left edge gets the label alone. Example: x 300 with rectLeft 280 draws no line.
        if (x < rectLeft)
            canvas.DrawLine(x, y, rectLeft, y, in linePaintKey);

        canvas.DrawRoundRect(rectBounds, cornerRadius, rectPaintKey);
        canvas.DrawText(anchorModel.Text, textX, textY, in textPaintKey);
    }
}
