/*
 * Draws a single Fibonacci level as its text label followed by its line, and fills the area
 * between two level lines at a given opacity. The fan, retracement and expansion renderers in this
 * document use it for both jobs.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.Views.Drawings.ShapeRenderers;

namespace Mobile.Views.Drawings;

[Export(typeof(IFibonacciLevelRenderer))]
public class FibonacciLevelRenderer : IFibonacciLevelRenderer
{
    private readonly ILineShapeRenderer _lineShapeRenderer;
    private readonly ITextShapeRenderer _textShapeRenderer;

    public FibonacciLevelRenderer(
        ITextShapeRenderer textShapeRenderer,
        ILineShapeRenderer lineShapeRenderer)
    {
        _textShapeRenderer = textShapeRenderer;
        _lineShapeRenderer = lineShapeRenderer;
    }

    public void Render(ILevelRenderingModel level, in DrawingsRendererArgs drawingArgs)
    {
        if (!level.IsVisible)
            return;

        _textShapeRenderer.Render(level.TextShape, drawingArgs);
        // Levels are always drawn with false flags and isLocked false; selection and lock show
        // only on the pivot line or frame that the caller draws.
        _lineShapeRenderer.Render(level.LineShape, drawingArgs, false, isLocked: false);
    }

    public void FillBetweenLevels(
        ILevelRenderingModel level1,
        ILevelRenderingModel level2,
        int opacityPercent,
        in DrawingsRendererArgs drawingArgs)
    {
        // Unlike Render, this does no IsVisible check, so a band is filled even when one of the
        // two levels is hidden.
        _lineShapeRenderer.FillBetweenLines(level1.LineShape, level2.LineShape, opacityPercent, drawingArgs);
    }

    void IFibonacciLevelRenderer.Render(ILevelRenderingModel level, in DrawingsRendererArgs drawingArgs) =>
        Render(level, drawingArgs);

    void IFibonacciLevelRenderer.FillBetweenLevels(
        ILevelRenderingModel level1,
        ILevelRenderingModel level2,
        int opacityPercent,
        in DrawingsRendererArgs drawingArgs) =>
        FillBetweenLevels(level1, level2, opacityPercent, drawingArgs);
}
