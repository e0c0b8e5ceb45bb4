/*
 * Draws candlestick charts. Each visible record becomes a wick and body outline traced as one
 * path, with the body filled by a rectangle. Records whose open and close map to the same pixel
 * instead get a wick plus a thicker horizontal doji line. Subclasses supply the outline and fill
 * colours for up and down candles; paints are built once per Draw call. A pooled ten-point buffer
 * is reused for every candle's outline and returned at the end. When ChartTestTools are enabled,
 * price and volume text is also drawn next to the bars.
 */
using System;
using System.Buffers;
using System.Runtime.CompilerServices;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.System;
using Mobile.AlgoModel.DataManager;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.TrendBars;

public abstract class CandlesDrawer : ITrendBarsDrawer
{
    protected readonly IChartColorConfiguration Configuration;

    protected CandlesDrawer(IChartColorConfiguration colorConfiguration)
    {
        Configuration = colorConfiguration;
    }

    protected abstract Argb GetUpBarColorOutline();

    protected abstract Argb GetUpBarColorFill();

    protected abstract Argb GetDownBarColorOutline();

    protected abstract Argb GetDownBarColorFill();

    /// <summary>
    /// The whole call is timed through SystemTrace.Measure.
    /// </summary>
    public void Draw(in DrawingArgs drawingArgs)
    {
        using (SystemTrace.Measure())
        {
            var yTransformation = drawingArgs.YTransformation;
            var viewPort = drawingArgs.ViewPort;
            var startIdx = viewPort.XCoordinate.Index;
            var indexTransformation = drawingArgs.DateTimeTransformation;
            var canvas = drawingArgs.Canvas;
            var dataManager = drawingArgs.UIThreadDataManager;
            var maxLocalIndex = viewPort.MaxVisibleIndex;
            var barWidthPixels = drawingArgs.ZoomParameters.BarWidthPixels.ToFloat();
            // Clamping to RecordCount - 1 keeps indexes inside the data when the viewport extends
            // past the last record.
            var maxIndexToDraw = Math.Min(maxLocalIndex, dataManager.RecordCount - 1);
            // Wicks are never thinner than 1.5 pixels, whatever the zoom reports.
            var wickWidthPixels = Math.Max(drawingArgs.ZoomParameters.WickWidthPixels.ToFloat(), 1.50f);

            var upPathOutline = GetPaint(GetUpBarColorOutline(), wickWidthPixels);
            var downPathOutline = GetPaint(GetDownBarColorOutline(), wickWidthPixels);

            var upPath = GetFillPaint(GetUpBarColorFill());
            var downPath = GetFillPaint(GetDownBarColorFill());

            // toPixels is the half bar width, and delta is the half wick width. The fill rectangle
            // is inset by delta so it sits inside the outline stroke.
            var toPixels = barWidthPixels * 0.5f;
            var delta = wickWidthPixels * 0.5f;

            // Rent may return a longer array than 10, which is why only the first ten elements are
            // passed to DrawPath.
            var points = ArrayPool<PointF>.Shared.Rent(10);

            for (var idx = startIdx; idx <= maxIndexToDraw; idx++)
            {
                var openPrice = dataManager.Open[idx];
                var closePrice = dataManager.Close[idx];
                var highPrice = dataManager.High[idx];
                var lowPrice = dataManager.Low[idx];

                var openPriceYPix = yTransformation.GetPixelByPrice(openPrice).ToFloat();
                var closePriceYPix = yTransformation.GetPixelByPrice(closePrice).ToFloat();
                var highPriceYPix = yTransformation.GetPixelByPrice(highPrice).ToFloat();
                var lowPriceYPix = yTransformation.GetPixelByPrice(lowPrice).ToFloat();

                var xPix = drawingArgs.DateTimeTransformationCalculator.GetPixelByIndex(indexTransformation, idx)
                    .ToFloat();
                var leftRectBorder = xPix - toPixels + delta;
                var rightRectBorder = xPix + toPixels - delta;

                // Open and close at the same pixel give a body of zero height, so a doji is drawn
                // instead of a path and rectangle.
                if (MathF.Abs(openPriceYPix - closePriceYPix) < float.Epsilon)
                {
                    var start = new PointF(xPix, highPriceYPix);
                    var end = new PointF(xPix, lowPriceYPix);

                    var leftPoint = new PointF(leftRectBorder, openPriceYPix);
                    var rightPoint = new PointF(rightRectBorder, openPriceYPix);

                    var paintUpOutline = GetUpBarColorOutline();
                    // The doji line is 1.5 times the wick width and always uses the up outline
                    // colour, with no separate down variant.
                    var doji = GetPaint(paintUpOutline, wickWidthPixels * 1.5f);

                    // The batch covers only the lines drawn in this branch and ends when the
                    // branch's scope closes.
                    using var _ = canvas.DrawBatch();

                    canvas.DrawLine(start.X, start.Y, end.X, end.Y, in upPathOutline);
                    canvas.DrawLine(leftPoint.X, leftPoint.Y, rightPoint.X, rightPoint.Y, in doji);
                }
                else
                {
                    // Top is the smaller pixel value of open and close, bottom the larger, so the
                    // body geometry does not depend on direction.
                    var (top, bottom) = openPriceYPix < closePriceYPix
                        ? (openPriceYPix, closePriceYPix)
                        : (closePriceYPix, openPriceYPix);

                    // A close pixel smaller than the open pixel selects the up outline and fill;
                    // otherwise the down paints are used.
                    var (outline, fill) = closePriceYPix < openPriceYPix
                        ? (upPathOutline, upPath)
                        : (downPathOutline, downPath);

                    // The ten points trace one path: from high down to the body top, along the
                    // left edge, back to the centre at the bottom, down to low and back, then
                    // along the right edge to the top. Outline and wicks are stroked together this
                    // way.
                    points[0] = new PointF(xPix, highPriceYPix);
                    points[1] = new PointF(xPix, top);
                    points[2] = new PointF(xPix - toPixels, top);
                    points[3] = new PointF(xPix - toPixels, bottom);
                    points[4] = new PointF(xPix, bottom);
                    points[5] = new PointF(xPix, lowPriceYPix);
                    points[6] = new PointF(xPix, bottom);
                    points[7] = new PointF(xPix + toPixels, bottom);
                    points[8] = new PointF(xPix + toPixels, top);
                    points[9] = new PointF(xPix, top);

                    // The rectangle is inset by delta and then grown by 1 pixel on each side. With
                    // a 10-pixel bar and 2-pixel wick, toPixels is 5 and delta is 1: the borders
                    // are x-4 and x+4, the rectangle spans x-5 to x+5, and vertically it spans top
                    // to bottom.
                    var rect = Bounds.CreateByRectCoordinates(
                        leftRectBorder - 1f,
                        top + delta - 1f,
                        rightRectBorder + 1f,
                        bottom - delta + 1f);

                    using var _ = canvas.DrawBatch();

                    canvas.DrawPath(points[..10], in outline);
                    canvas.DrawRect(in rect, in fill);
                }

                // The helper returns immediately unless ChartTestTools.AreEnabled is set.
                DrawDebuggingDataIfNeeded(
                    drawingArgs,
                    startIdx,
                    maxIndexToDraw,
                    dataManager,
                    indexTransformation,
                    yTransformation,
                    canvas
                );
            }

            // The buffer is cleared on return so pooled PointF values do not leak to the next
            // renter.
            ArrayPool<PointF>.Shared.Return(points, true);
        }
    }

    private static readonly Argb _blackArgb = Argb.From(255, 0, 0, 0);

    /// <summary>
    /// For each bar, writes open, high, low and close with three decimals, then tick volume. The
    /// values are stacked downward from the high pixel, one font-size step apart.
    /// </summary>
    private static void DrawDebuggingDataIfNeeded(
        DrawingArgs drawingArgs,
        int startIndex,
        int maxIndexToDraw,
        IUIThreadReadOnlyDataManager dataManager,
        IDateTimeTransformation indexTransformation,
        IYTransformation yTransformation,
        IPixelCanvas canvas)
    {
        if (!ChartTestTools.AreEnabled)
        {
            return;
        }

        for (var idx = startIndex; idx <= maxIndexToDraw; idx++)
        {
            var openPrice = dataManager.Open[idx];
            var highPrice = dataManager.High[idx];
            var lowPrice = dataManager.Low[idx];
            var closePrice = dataManager.Close[idx];

            var xPix = drawingArgs.DateTimeTransformationCalculator
                .GetPixelByIndex(indexTransformation, idx).ToFloat();

            var highPriceYPix = yTransformation.GetPixelByPrice(highPrice).ToFloat();

            // The font size is 8 units converted by ScaleExtensions.ToPixels.
            var fontSize = ScaleExtensions.ToPixels(8).ToFloat();
            var barTextDrawingKey =
                new PaintKey(_blackArgb, 0, FillType.Fill, true, fontSize);

            canvas.DrawText($"{openPrice:F3}", xPix, highPriceYPix, in barTextDrawingKey);
            highPriceYPix += fontSize;

            canvas.DrawText($"{highPrice:F3}", xPix, highPriceYPix, in barTextDrawingKey);
            highPriceYPix += fontSize;

            canvas.DrawText($"{lowPrice:F3}", xPix, highPriceYPix, in barTextDrawingKey);
            highPriceYPix += fontSize;

            canvas.DrawText($"{closePrice:F3}", xPix, highPriceYPix, in barTextDrawingKey);
            highPriceYPix += fontSize;

            canvas.DrawText($"{dataManager.TickVolume[idx]}", xPix, highPriceYPix, in barTextDrawingKey);
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static PaintKey GetPaint(in Argb argb, float lineThickness)
    {
        return new PaintKey(argb, lineThickness, FillType.Stroke, true);
    }

    /// <summary>
    /// Fill paints use zero line thickness because only the interior is painted.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static PaintKey GetFillPaint(in Argb argb)
    {
        return new PaintKey(argb, 0, FillType.Fill, true);
    }
}
