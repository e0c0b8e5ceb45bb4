/*
 * Renders a Fibonacci retracement drawing. After the visibility check it fills the bands between
 * neighbouring levels and draws the pivot line with the model's selection and lock state. It then
 * draws each level line with its label on top.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

[Export(typeof(IFibonacciRetracementRenderer))]
public class FibonacciRetracementRenderer : IFibonacciRetracementRenderer
{
    private readonly IFibonacciLevelRenderer _levelRenderer;
    private readonly IThreePointsLineRenderer _threePointsLineRenderer;

    public FibonacciRetracementRenderer(
        IThreePointsLineRenderer threePointsLineRenderer,
        IFibonacciLevelRenderer levelRenderer)
    {
        _threePointsLineRenderer = threePointsLineRenderer;
        _levelRenderer = levelRenderer;
    }

    public void Render(IFibonacciRetracementRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        // Returns before any fill or line when RenderingBounds are off the visible canvas.
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds)) return;

        // Fills come first so the pivot and level lines paint over them.
        FillBetweenLevelsIfNeeded(renderingModel, drawingArgs);

        var isEntireModelSelected = renderingModel.IsEntireModelSelected();
        var isLocked = renderingModel.IsLocked;

        // Only the pivot line receives selection and lock state; the level renderer ignores both.
        _threePointsLineRenderer.Render(renderingModel.PivotLineModel, isEntireModelSelected, drawingArgs, isLocked);

        foreach (var level in renderingModel.Levels)
            _levelRenderer.Render(level, drawingArgs);
    }

    private void FillBetweenLevelsIfNeeded(IFibonacciRetracementRenderingModel renderingModel,
        in DrawingsRendererArgs drawingArgs)
    {
        var opacityPercent = renderingModel.OpacityPercent;

        // Opacity at or below zero, or fewer than two levels, means no band is filled.
        if (opacityPercent <= 0 || renderingModel.Levels.Length <= 1) return;

        // Each index i pairs Levels[i] with Levels[i + 1], so five levels give four bands.
        for (var i = 0; i < renderingModel.Levels.Length - 1; i++)
        {
            var level1 = renderingModel.Levels[i];
            var level2 = renderingModel.Levels[i + 1];

            _levelRenderer.FillBetweenLevels(level1, level2, opacityPercent, drawingArgs);
        }
    }

    void IFibonacciRetracementRenderer.Render(
        IFibonacciRetracementRenderingModel renderingModel,
        in DrawingsRendererArgs drawingArgs) =>
        Render(renderingModel, drawingArgs);
}
