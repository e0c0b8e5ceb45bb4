/*
 * Draws OHLC bar charts. Each visible record becomes a vertical high–low line, a left tick at the
 * open and a right tick at the close. Subclasses supply only the up and down colours. Draw builds
 * both stroke paints once per call, then walks the record indexes from the viewport start and
 * converts each price and index to pixels through the transformations in DrawingArgs.
 */
using System;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.AlgoModel.DataManager;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Colors;
using Mobile.Views.Canvas;

namespace Mobile.Views.TrendBars;

public abstract class BarsDrawer : ITrendBarsDrawer
{
    protected readonly IChartColorConfiguration ColorConfiguration;

    protected BarsDrawer(IChartColorConfiguration colorConfiguration)
    {
        ColorConfiguration = colorConfiguration;
    }

    protected abstract Argb GetDownBarColor();

    protected abstract Argb GetUpBarColor();

    public void Draw(in DrawingArgs drawingArgs)
    {
        var canvas = drawingArgs.Canvas;
        var barWidthPixels = drawingArgs.ZoomParameters.BarWidthPixels;
        var wickWidthPixels = drawingArgs.ZoomParameters.WickWidthPixels.ToFloat();
        var yTransformation = drawingArgs.YTransformation;
        var startIdx = drawingArgs.ViewPort.XCoordinate.Index;
        var indexTransformation = drawingArgs.DateTimeTransformation;
        // Tick length is half of the bar width minus one pixel: a 9-pixel bar gives 4-pixel ticks
        // on each side of the centre line.
        var toPixels = ((barWidthPixels - 1.0) / 2).ToFloat();

        var dataManager = drawingArgs.UIThreadDataManager;
        // One index past the last visible bar is drawn, clamped to the last record. With
        // RecordCount 0 the bound is -1, and the loop does not run for a non-negative start index.
        var maxIndexToDraw = Math.Min(drawingArgs.ViewPort.MaxVisibleIndex + 1, dataManager.RecordCount - 1);

        var upPath = GetPaintKey(GetUpBarColor(), wickWidthPixels);
        var downPath = GetPaintKey(GetDownBarColor(), wickWidthPixels);

        // The chosen paint carries over between iterations. A bar whose open equals its close
        // keeps the previous bar's colour, and the first bar uses the up colour.
        var commonPath = upPath;
        for (var idx = startIdx; idx <= maxIndexToDraw; idx++)
        {
            var openPrice = dataManager.Open[idx];
            var highPrice = dataManager.High[idx];
            var lowPrice = dataManager.Low[idx];
            var closePrice = dataManager.Close[idx];

            var x = drawingArgs.DateTimeTransformationCalculator.GetPixelByIndex(indexTransformation, idx).ToFloat();
            var highPriceYPix = yTransformation.GetPixelByPrice(highPrice).ToFloat();
            var openPriceYPix = yTransformation.GetPixelByPrice(openPrice).ToFloat();
            var lowPriceYPix = yTransformation.GetPixelByPrice(lowPrice).ToFloat();
            var closePriceYPix = yTransformation.GetPixelByPrice(closePrice).ToFloat();

            if (openPrice < closePrice)
            {
                commonPath = upPath;
            }
            else if (openPrice > closePrice)
            {
                commonPath = downPath;
            }

            // The wick spans high to low at the bar centre. The open tick extends left from the
            // centre and the close tick extends right.
            canvas.DrawLine(x, highPriceYPix, x, lowPriceYPix, in commonPath);
            canvas.DrawLine(x - toPixels, openPriceYPix, x, openPriceYPix, in commonPath);
            canvas.DrawLine(x, closePriceYPix, x + toPixels, closePriceYPix, in commonPath);
        }
    }

    private static PaintKey GetPaintKey(Argb argb, float lineThickness)
    {
        return new PaintKey(argb, lineThickness, FillType.Stroke);
    }
}
