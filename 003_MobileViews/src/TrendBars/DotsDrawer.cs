/*
 * Draws a dot chart: one circle per visible record, centred at the close price, with a radius and
 * paint that are fixed when the drawer is constructed.
 */
using System;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.AlgoModel.DataManager;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.TrendBars;

public class DotsDrawer : ITrendBarsDrawer
{
    /// <summary>
    /// The radius constant is converted once with ScaleExtensions.ToPixels into the field below,
    /// not on each draw.
    /// </summary>
    private const float PointRadiusInDiu = 2.0f;

    private readonly PaintKey _paintKey;

    private readonly float _pointRadiusInPixels =
        ScaleExtensions.ToPixels(PointRadiusInDiu).ToFloat();

    public DotsDrawer(IChartColorConfiguration colorConfiguration)
    {
        Argb argbBorder = colorConfiguration.DotsChartStroke;
        // FillAndStroke with the one DotsChartStroke colour gives solid dots with zero stroke
        // thickness.
        _paintKey = new PaintKey(argbBorder, 0, FillType.FillAndStroke, true);
    }

    public void Draw(in DrawingArgs drawingArgs)
    {
        var canvas = drawingArgs.Canvas;
        var maxLocalIndex = drawingArgs.ViewPort.MaxVisibleIndex;
        var yTransformation = drawingArgs.YTransformation;

        var xCoordinate = drawingArgs.ViewPort.XCoordinate;
        var startIdx = xCoordinate.Index;
        var indexTransformation = drawingArgs.DateTimeTransformation;

        var dataManager = drawingArgs.UIThreadDataManager;
        // Clamping to RecordCount - 1 keeps the index inside the data. An empty data set yields
        // -1, and no dots are drawn for a non-negative start index.
        var maxIndexToDraw = Math.Min(maxLocalIndex, dataManager.RecordCount - 1);

        for (var idx = startIdx; idx <= maxIndexToDraw; idx++)
        {
            var x = drawingArgs.DateTimeTransformationCalculator.GetPixelByIndex(indexTransformation, idx).ToFloat();
            var closePrice = dataManager.Close[idx];
            var closePriceYPix = yTransformation.GetPixelByPrice(closePrice).ToFloat();

            canvas.DrawCircle(x, closePriceYPix, _pointRadiusInPixels, in _paintKey);
        }
    }
}
