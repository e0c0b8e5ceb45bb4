/*
 * Renders a Fibonacci fan drawing, which has two level sets: price levels and time levels. Fills
 * go down first: bands between neighbouring price levels, bands between neighbouring time levels,
 * and one band joining the first price level to the first time level. The pivot line and the level
 * lines with labels are then drawn on top. A time level at 0 percent is skipped when a price level
 * at 0 percent exists, so only the price one is drawn.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

[Export(typeof(IFibonacciFanRenderer))]
public class FibonacciFanRenderer : IFibonacciFanRenderer
{
    private readonly IFibonacciLevelRenderer _levelRenderer;
    private readonly IThreePointsLineRenderer _threePointsLineRenderer;

    public FibonacciFanRenderer(
        IThreePointsLineRenderer threePointsLineRenderer,
        IFibonacciLevelRenderer levelRenderer)
    {
        _threePointsLineRenderer = threePointsLineRenderer;
        _levelRenderer = levelRenderer;
    }

    public void Render(IFibonacciFanRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds)) return;

        FillBetweenLevelsIfNeeded(renderingModel, drawingArgs);

        var isEntireModelSelected = renderingModel.IsEntireModelSelected();
        var isLocked = renderingModel.IsLocked;

        _threePointsLineRenderer.Render(renderingModel.PivotLineModel, isEntireModelSelected, drawingArgs, isLocked);

        foreach (var level in renderingModel.PriceLevels)
            _levelRenderer.Render(level, drawingArgs);

        // For example, price levels at 0 and 50 make this true, so a time level at 0 is skipped
        // while one at 50 is still drawn.
        var hasZeroPriceLevel = renderingModel.PriceLevels.Any(level => level.Percentage == 0);

        foreach (var level in renderingModel.TimeLevels)
            if (level.Percentage != 0 || !hasZeroPriceLevel)
                _levelRenderer.Render(level, drawingArgs);
    }

    private void FillBetweenLevelsIfNeeded(IFibonacciFanRenderingModel renderingModel,
        in DrawingsRendererArgs drawingArgs)
    {
        var opacityPercent = renderingModel.OpacityPercent;

        // The single model opacity governs all three fill passes, and a value of zero or below
        // turns them all off.
        if (opacityPercent <= 0)
            return;

        FillBetweenLevels(renderingModel.PriceLevels, opacityPercent, drawingArgs);
        FillBetweenLevels(renderingModel.TimeLevels, opacityPercent, drawingArgs);

        // This runs after the two neighbour passes and connects the price set to the time set.
        FillBetweenFirstPriceAndTimeLevels(renderingModel, drawingArgs, opacityPercent);
    }

    private void FillBetweenFirstPriceAndTimeLevels(
        IFibonacciFanRenderingModel renderingModel,
        DrawingsRendererArgs drawingArgs,
        int opacityPercent)
    {
        var firstPriceLevel = renderingModel.PriceLevels.FirstOrDefault();
        var firstTimeLevel = renderingModel.TimeLevels.FirstOrDefault();

        // No bridging fill is drawn if either list is empty or if the two first lines end at the
        // same pixel point.
        if (firstPriceLevel == null || firstTimeLevel == null ||
            firstPriceLevel.LineShape.EndPixelCoordinates == firstTimeLevel.LineShape.EndPixelCoordinates)
            return;

        _levelRenderer.FillBetweenLevels(firstPriceLevel, firstTimeLevel, opacityPercent, drawingArgs);
    }

    private void FillBetweenLevels(
        IList<ILevelRenderingModel> levels,
        int opacityPercent,
        in DrawingsRendererArgs drawingArgs)
    {
        // Fewer than two levels form no pair; otherwise neighbours are filled as (0,1), (1,2), and
        // so on.
        if (levels.Count <= 1)
            return;

        for (var i = 0; i < levels.Count - 1; i++)
        {
            var level1 = levels[i];
            var level2 = levels[i + 1];

            _levelRenderer.FillBetweenLevels(level1, level2, opacityPercent, drawingArgs);
        }
    }

    void IFibonacciFanRenderer.Render(IFibonacciFanRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs) =>
        Render(renderingModel, drawingArgs);
}
