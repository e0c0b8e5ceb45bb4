using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

/// <summary>
/// Places the levels of a Fibonacci expansion: each level is the A–B move, times its percentage,
/// taken from C, as in the retracement's levels service for the pivot.
/// </summary>
[Export(typeof(IFibonacciExpansionLevelsService))]
public class FibonacciExpansionLevelsService(
    ILineParametersFactory lineParametersFactory,
    IFormatFibonacciTitleService formatTitleService,
    IIsLineTappedService isLineTappedService) : IFibonacciExpansionLevelsService
{
    /// <summary>
    /// Replaces the whole Levels array with new models built from the source drawing.
    /// </summary>
    public void UpdateRenderingModel(FibonacciExpansionRenderingModel renderingModel, IUIThreadFibonacciExpansion sourceDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        renderingModel.Levels = sourceDrawing.Levels.Select(l =>
        {
            var lineParameters = lineParametersFactory.CreateFromDrawingLevel(l);
            var level = new LevelRenderingModel(l.Percentage, isLineTappedService) { ShowPrice = sourceDrawing.ShowPrices };
            level.LineShape.LineParameters = lineParameters;
            level.TextShape.VerticalAlignment = TextShapeVerticalAlignment.Below;
            level.TextShape.HorizontalAlignment = TextShapeHorizontalAlignment.Right;
            level.TextShape.Argb = lineParameters.Argb;
            level.TextShape.IsVisible = true;
            return (ILevelRenderingModel)level;
        }).ToArray();
        AdjustLevels(renderingModel, uiThreadTransformationsProvider);
    }

    /// <summary>
    /// Level lines start at C and run as wide as A to C. Example: A (100, 400), B (200, 100), C (300, 300)
    /// put 100% at Y 0 and 61.8% at Y 114.6, from X 300 to 500. Equal A and B hide the levels.
    /// </summary>
    public void AdjustLevels(FibonacciExpansionRenderingModel renderingModel, IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        PixelCoordinates a = renderingModel.FrameShape.ADotShape.PixelCoordinates;
        PixelCoordinates b = renderingModel.FrameShape.BDotShape.PixelCoordinates;
        PixelCoordinates c = renderingModel.FrameShape.CDotShape.PixelCoordinates;
        double endX = c.X + Math.Abs(c.X - a.X);

        foreach (ILevelRenderingModel level in renderingModel.Levels)
        {
            double yPixel = c.Y + (b.Y - a.Y) * level.Percentage;
            level.LineShape.StartPixelCoordinates = new PixelCoordinates(c.X, yPixel);
            level.LineShape.EndPixelCoordinates = new PixelCoordinates(endX, yPixel);
            level.TextShape.PixelCoordinates = new PixelCoordinates(Math.Max(c.X, 0), yPixel + FibonacciLevelsService.TextTopPadding);

            double price = uiThreadTransformationsProvider.GetPoint(new PixelCoordinates(0, yPixel)).Price.GetValueOrDefault();
            level.TextShape.Text = formatTitleService.Format(level.Percentage, price, renderingModel.ChartSymbolWrapper, level.ShowPrice);
            level.IsVisible = a != b;
        }
    }
}
