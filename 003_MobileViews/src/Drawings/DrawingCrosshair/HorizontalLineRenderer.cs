/*
 * Draws one anchor's label box on the y axis and, for anchors other than the crosshair's, a dotted
 * guide leading to it. Both the box position and the text origin come from CrosshairLineHelper,
 * fed with chart dimensions converted to pixels. The drawing order is guide, box fill, box border,
 * then text.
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
/// The price-axis counterpart of the vertical line renderer: a label on the y axis at the anchor's
/// y and, for anchors other than the crosshair's, a dotted horizontal guide from the left edge to
/// the label with a gap around the anchor point.
/// </summary>
[Export<IHorizontalLineRenderer>(InstanceKind.Single)]
public sealed class HorizontalLineRenderer : IHorizontalLineRenderer
{
    private readonly IChartDimensions _chartDimensions;

    public HorizontalLineRenderer(IChartDimensions chartDimensions)
    {
        _chartDimensions = chartDimensions;
    }

    public void Render(in DrawingsRendererArgs drawingArgs, IHorizontalAnchorModel anchorModel, float holeRadius)
    {
        // An anchor without text draws nothing at all, guide included.
        if (anchorModel.Text is null)
            return;

        // Anchors of kind XAxisNumber or YAxisNumber are also left out here, whatever their text.
        if (anchorModel.AnchorKind is AnchorKind.XAxisNumber or AnchorKind.YAxisNumber)
            return;

        var canvas = drawingArgs.PixelCanvas;
        var x = anchorModel.Coordinates.X.ToFloat();
        var y = anchorModel.Coordinates.Y.ToFloat();

        var cornerRadius = _chartDimensions.GetAnchorCornerRadiusInDiu().ToPixelsFloat();
        var horizontalPadding = _chartDimensions.GetAnchorHorizontalPaddingInDiu().ToPixelsFloat();
        var verticalPadding = _chartDimensions.GetAnchorVerticalPaddingInDiu().ToPixelsFloat();
        var xAxisHeight = _chartDimensions.GetXAxisHeightInDiu().ToPixelsFloat();
        var yAxisWidth = _chartDimensions.GetYAxisWidthInDiu().ToPixelsFloat();
        var leftOffset = _chartDimensions.GetAnchorLeftOffsetInDiu().ToPixelsFloat();
        var anchorTextSize = _chartDimensions.GetAnchorTextSize().ToPixelsFloat();

        // Anchors whose y falls in the x axis strip at the bottom are skipped.
        if (y > canvas.Height - xAxisHeight)
            return;

        var borderColor = anchorModel.Argb;
        // One colour, the anchor's, serves the border, the dotted guide and the text, while the
        // box is filled with the chart background.
        var strokeWidth = 1.ToPixels().ToFloat();
        var borderPaintKey = new PaintKey(borderColor, strokeWidth, FillType.Stroke);
        var rectPaintKey = new PaintKey(drawingArgs.ChartColorConfiguration.Background, fillType: FillType.Fill);
        var textPaintKey = new PaintKey(borderColor, fillType: FillType.Fill, textSize: anchorTextSize);

        // The box is sized from the GetMaxTextBounds result for the text, and the helper derives
        // the text origin from that same box and the paddings.
        var maxTextBounds = canvas.GetMaxTextBounds(anchorModel.Text, in textPaintKey);
        var rectBounds = CrosshairLineHelper.GetYAxisAnchorBounds(y, canvas.Width, yAxisWidth, leftOffset, verticalPadding, horizontalPadding, in maxTextBounds);
        var (textX, textY) = CrosshairLineHelper.GetTextCoordinates(horizontalPadding, verticalPadding, rectBounds, in maxTextBounds);

        if (anchorModel.AnchorKind is not AnchorKind.Crosshair)
        {
            var dottedPaintKey = new PaintKey(borderColor, strokeWidth, FillType.Stroke, false, lineType: LineType.Dot());
            var rectLeft = rectBounds.Left.ToFloat();

            // The guide runs from the left edge to the box with a gap of holeRadius on each side
            // of the anchor's x, and both gap ends pass through MoveCoordinateIntoBounds with 0
            // and rectLeft. Example: x 100 and radius 6 draw 0 to 94 and 106 to rectLeft.
            var leftPartEnd = (x - holeRadius).MoveCoordinateIntoBounds(0, rectLeft);
            var rightPartStart = (x + holeRadius).MoveCoordinateIntoBounds(0, rectLeft);

            canvas.DrawPath(0, y, leftPartEnd, y, in dottedPaintKey);
            canvas.DrawPath(rightPartStart, y, rectLeft, y, in dottedPaintKey);
        }

        // Filling before stroking lets the opaque box cover the end of the guide while its border
        // stays on top.
        canvas.DrawRoundRect(rectBounds, cornerRadius, rectPaintKey);
        canvas.DrawRoundRect(rectBounds, cornerRadius, borderPaintKey);
        canvas.DrawText(anchorModel.Text, textX, textY, in textPaintKey);
    }
}
