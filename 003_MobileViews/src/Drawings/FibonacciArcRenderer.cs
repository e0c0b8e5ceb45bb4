/*
 * Renders a Fibonacci arc drawing through injected renderers. It draws optional fills between
 * consecutive levels, then the pivot line, then each level's arc and text.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

[Export(typeof(IFibonacciArcRenderer))]
public class FibonacciArcRenderer : IFibonacciArcRenderer
{
    private readonly IFibonacciArcLevelRenderer _levelRenderer;
    private readonly IThreePointsLineRenderer _threePointsLineRenderer;

    public FibonacciArcRenderer(
        IThreePointsLineRenderer threePointsLineRenderer,
        IFibonacciArcLevelRenderer levelRenderer)
    {
        _threePointsLineRenderer = threePointsLineRenderer;
        _levelRenderer = levelRenderer;
    }

    public void Render(IFibonacciArcRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        // Fills run only when at least one level exists and the first level's arc opacity is above
        // zero, and that single opacity decides for every level. Any() guards First(), which would
        // throw on an empty sequence.
        if (renderingModel.Levels.Any() && renderingModel.Levels.First().ArcShape.OpacityPercent > 0)
        {
            IArcRenderingModel? previousLevel = null;

            foreach (var level in renderingModel.Levels)
            {
                // On the first pass previousLevel is still null, so the first level is filled
                // against nothing. With levels L0, L1 and L2 the calls are (null, L0), (L0, L1)
                // and (L1, L2).
                _levelRenderer.FillBetweenLevels(previousLevel!, level, drawingArgs);
                previousLevel = level;
            }
        }

        var isEntireModelSelected = renderingModel.IsEntireModelSelected();
        var isLocked = renderingModel.IsLocked;

        _threePointsLineRenderer.Render(renderingModel.PivotLineModel, isEntireModelSelected, drawingArgs, isLocked);

        // Levels are drawn after the pivot line, so they sit on top of it.
        foreach (var level in renderingModel.Levels)
            _levelRenderer.Render(level, drawingArgs);
    }

    void IFibonacciArcRenderer.Render(IFibonacciArcRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs) =>
        Render(renderingModel, drawingArgs);
}
