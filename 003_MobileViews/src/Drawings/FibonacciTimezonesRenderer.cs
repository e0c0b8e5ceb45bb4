/*
 * Renders Fibonacci time zones in three passes through two injected renderers, and skips
 * everything when the drawing's bounds are off the canvas.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// Fibonacci time zones: the bands between neighbouring visible levels are shaded first, then the
/// pivot line with its dots, then the levels on top.
/// </summary>
[Export(typeof(IFibonacciTimezonesRenderer))]
public sealed class FibonacciTimezonesRenderer : IFibonacciTimezonesRenderer
{
    private readonly IFibonacciTimezonesLevelRenderer _levelRenderer;
    private readonly IThreePointsLineRenderer _threePointsLineRenderer;

    public FibonacciTimezonesRenderer(IThreePointsLineRenderer threePointsLineRenderer, IFibonacciTimezonesLevelRenderer levelRenderer)
    {
        _threePointsLineRenderer = threePointsLineRenderer;
        _levelRenderer = levelRenderer;
    }

    public void Render(IFibonacciTimezonesRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        // A null Levels list is treated as empty, so both the fill loop and the level loop then do
        // nothing.
        var levels = renderingModel.Levels ?? Array.Empty<IFibonacciTimezonesLevelRenderingModel>();
        if (renderingModel.OpacityPercent > 0)
        {
            // Hidden levels are dropped and the rest are sorted by Percentage so that each band
            // joins adjacent levels; with visible levels at 0, 1 and 2, bands 0–1 and 1–2 are
            // filled, and fewer than two visible levels fill nothing.
            var visibleLevels = levels.Where(level => level.IsVisible).OrderBy(level => level.Percentage).ToArray();
            for (var i = 1; i < visibleLevels.Length; i++)
                _levelRenderer.FillBetweenLevels(visibleLevels[i - 1], visibleLevels[i], renderingModel.OpacityPercent, drawingArgs);
        }

        // The pivot line is told the drawing is selected whenever any of its parts is.
        _threePointsLineRenderer.Render(renderingModel.PivotLineModel, renderingModel.SelectedShape is not null, drawingArgs, renderingModel.IsLocked);

        // Every level, hidden ones included, goes to the level renderer in its original order.
        foreach (var level in levels)
            _levelRenderer.Render(level, drawingArgs);
    }
}
