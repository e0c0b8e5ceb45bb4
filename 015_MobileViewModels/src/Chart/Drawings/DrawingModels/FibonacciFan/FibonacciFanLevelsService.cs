using System.Linq;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;

/// <summary>
/// Places the fan lines of a Fibonacci fan: each runs from the pivot's start through a point at its
/// level's percentage, a price level on the vertical through the pivot's end, a time level on the
/// horizontal through it, as the retracement's levels fall between the pivot's ends.
/// </summary>
[Export(typeof(IFibonacciFanLevelsService))]
public class FibonacciFanLevelsService(
    ILineParametersFactory lineParametersFactory,
    IFormatFibonacciTitleService formatTitleService,
    IIsLineTappedService isLineTappedService) : IFibonacciFanLevelsService
{
    /// <summary>
    /// Replaces both level arrays with new models built from the source drawing, and takes its
    /// shading.
    /// </summary>
    public void UpdateRenderingModel(FibonacciFanRenderingModel renderingModel, IUIThreadFibonacciFan sourceDrawing)
    {
        renderingModel.PriceLevels = sourceDrawing.PriceLevels.Select(CreateLevel).ToArray();
        renderingModel.TimeLevels = sourceDrawing.TimeLevels.Select(CreateLevel).ToArray();
        renderingModel.OpacityPercent = sourceDrawing.OpacityPercent;
        AdjustLevels(renderingModel);
    }

    /// <summary>
    /// Example: start (100, 400) and end (300, 100) put the 50% price line from (100, 400) to (300, 250)
    /// and the 50% time line to (200, 100). A zero-length pivot hides the lines.
    /// </summary>
    public void AdjustLevels(FibonacciFanRenderingModel renderingModel)
    {
        ILineShape pivot = renderingModel.PivotLineModel.LineShape;
        PixelCoordinates start = pivot.StartPixelCoordinates;
        PixelCoordinates end = pivot.EndPixelCoordinates;

        foreach (ILevelRenderingModel level in renderingModel.PriceLevels)
            Place(level, new PixelCoordinates(end.X, end.Y + (start.Y - end.Y) * level.Percentage));

        foreach (ILevelRenderingModel level in renderingModel.TimeLevels)
            Place(level, new PixelCoordinates(end.X + (start.X - end.X) * level.Percentage, end.Y));

        void Place(ILevelRenderingModel level, PixelCoordinates levelEnd)
        {
            level.LineShape.StartPixelCoordinates = start;
            level.LineShape.EndPixelCoordinates = levelEnd;
            level.TextShape.PixelCoordinates = new PixelCoordinates(levelEnd.X, levelEnd.Y + FibonacciLevelsService.TextTopPadding);
            level.IsVisible = start != end;
        }
    }

    private ILevelRenderingModel CreateLevel(UIThreadDrawingLevel drawingLevel)
    {
        var lineParameters = lineParametersFactory.CreateFromDrawingLevel(drawingLevel);
        var level = new LevelRenderingModel(drawingLevel.Percentage, isLineTappedService);
        level.LineShape.LineParameters = lineParameters;
        level.TextShape.Text = formatTitleService.Format(drawingLevel.Percentage);
        level.TextShape.Argb = lineParameters.Argb;
        level.TextShape.VerticalAlignment = TextShapeVerticalAlignment.Below;
        level.TextShape.HorizontalAlignment = TextShapeHorizontalAlignment.Left;
        level.TextShape.IsVisible = true;
        return level;
    }
}
