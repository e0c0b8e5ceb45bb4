using System.Globalization;
using System.Linq;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

/// <summary>
/// Places the vertical lines of Fibonacci time zones: each stands at the pivot's start, moved by the
/// pivot's width times its level's number, and runs the height of the screen.
/// </summary>
[Export(typeof(IFibonacciTimezonesLevelsService))]
public class FibonacciTimezonesLevelsService(
    ILineParametersFactory lineParametersFactory,
    IIsLineTappedService isLineTappedService) : IFibonacciTimezonesLevelsService
{
    /// <summary>
    /// Replaces the Levels array with new models built from the source drawing, and takes its
    /// shading.
    /// </summary>
    public void UpdateRenderingModel(FibonacciTimezonesRenderingModel renderingModel, IUIThreadFibonacciTimezones sourceDrawing, Bounds screenBounds)
    {
        renderingModel.Levels = sourceDrawing.Levels.Select(l =>
        {
            var lineParameters = lineParametersFactory.CreateFromDrawingLevel(l);
            var level = new FibonacciTimezonesLevelRenderingModel(l.Percentage, isLineTappedService);
            level.LineShape.LineParameters = lineParameters;
            level.TextShape.Text = l.Percentage.ToString(CultureInfo.InvariantCulture);
            level.TextShape.Argb = lineParameters.Argb;
            level.TextShape.VerticalAlignment = TextShapeVerticalAlignment.Below;
            level.TextShape.HorizontalAlignment = TextShapeHorizontalAlignment.Right;
            level.TextShape.IsVisible = true;
            return (IFibonacciTimezonesLevelRenderingModel)level;
        }).ToArray();
        renderingModel.OpacityPercent = sourceDrawing.OpacityPercent;
        AdjustLevels(renderingModel, screenBounds);
    }

    /// <summary>
    /// Example: start X 100 and end X 140 put level 3 at X 220, level 5 at X 300. A pivot without
    /// width hides the lines.
    /// </summary>
    public void AdjustLevels(FibonacciTimezonesRenderingModel renderingModel, Bounds screenBounds)
    {
        ILineShape pivot = renderingModel.PivotLineModel.LineShape;
        double startX = pivot.StartPixelCoordinates.X;
        double width = pivot.EndPixelCoordinates.X - startX;

        foreach (IFibonacciTimezonesLevelRenderingModel level in renderingModel.Levels)
        {
            double x = startX + width * level.Percentage;
            level.LineShape.StartPixelCoordinates = new PixelCoordinates(x, 0);
            level.LineShape.EndPixelCoordinates = new PixelCoordinates(x, screenBounds.Height);
            level.TextShape.PixelCoordinates = new PixelCoordinates(x, FibonacciLevelsService.TextTopPadding);
            level.IsVisible = width != 0;
        }
    }
}
