/*
 * Draws one level of a Fibonacci time zones drawing as a text label followed by its line, and
 * fills between two level lines at a given opacity. It mirrors the general Fibonacci level
 * renderer but works on the time zone level model. The explicit interface members just forward to
 * the public ones.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;
using Mobile.Views.Drawings.ShapeRenderers;

namespace Mobile.Views.Drawings;

[Export(typeof(IFibonacciTimezonesLevelRenderer))]
public class FibonacciTimezonesLevelRenderer : IFibonacciTimezonesLevelRenderer
{
    private readonly ILineShapeRenderer _lineShapeRenderer;
    private readonly ITextShapeRenderer _textShapeRenderer;

    public FibonacciTimezonesLevelRenderer(
        ITextShapeRenderer textShapeRenderer,
        ILineShapeRenderer lineShapeRenderer)
    {
        _textShapeRenderer = textShapeRenderer;
        _lineShapeRenderer = lineShapeRenderer;
    }

    public void Render(IFibonacciTimezonesLevelRenderingModel level, in DrawingsRendererArgs drawingArgs)
    {
        // A hidden level draws neither its label nor its line.
        if (!level.IsVisible)
            return;

        _textShapeRenderer.Render(level.TextShape, drawingArgs);
        // Passes false for both flags, regardless of the drawing's state.
        _lineShapeRenderer.Render(level.LineShape, drawingArgs, false, false);
    }


    public void FillBetweenLevels(
        IFibonacciTimezonesLevelRenderingModel level1,
        IFibonacciTimezonesLevelRenderingModel level2,
        int opacityPercent,
        in DrawingsRendererArgs drawingArgs)
    {
        // Neither level is checked for IsVisible here; the caller decides which pairs get filled.
        _lineShapeRenderer.FillBetweenLines(level1.LineShape, level2.LineShape, opacityPercent, drawingArgs);
    }

    void IFibonacciTimezonesLevelRenderer.Render(
        IFibonacciTimezonesLevelRenderingModel level,
        in DrawingsRendererArgs drawingArgs) =>
        Render(level, drawingArgs);

    void IFibonacciTimezonesLevelRenderer.FillBetweenLevels(
        IFibonacciTimezonesLevelRenderingModel level1,
        IFibonacciTimezonesLevelRenderingModel level2,
        int opacityPercent,
        in DrawingsRendererArgs drawingArgs) =>
        FillBetweenLevels(level1, level2, opacityPercent, drawingArgs);
}
