/*
 * Draws one level of a Fibonacci arc drawing from its arc and text shapes, and can fill the band
 * between that level and the one before it. Both operations do nothing for a level whose IsVisible
 * is false. FibonacciArcRenderer runs the fills for all levels before any Render, so the bands lie
 * beneath the arcs and labels.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;
using Mobile.Views.Drawings.ShapeRenderers;

namespace Mobile.Views.Drawings;

[Export(typeof(IFibonacciArcLevelRenderer))]
public class FibonacciArcLevelRenderer : IFibonacciArcLevelRenderer
{
    private readonly IArcShapeRenderer _arcShapeRenderer;
    private readonly ITextShapeRenderer _textShapeRenderer;

    public FibonacciArcLevelRenderer(
        ITextShapeRenderer textShapeRenderer,
        IArcShapeRenderer arcShapeRenderer)
    {
        _textShapeRenderer = textShapeRenderer;
        _arcShapeRenderer = arcShapeRenderer;
    }

    public void FillBetweenLevels(
        IArcRenderingModel? previousLevel,
        IArcRenderingModel level,
        in DrawingsRendererArgs drawingArgs)
    {
        if (!level.IsVisible)
            return;

        // previousLevel is null for the first level, and its ArcShape then reaches the arc
        // renderer as null.
        _arcShapeRenderer.FillBetweenLevels(previousLevel?.ArcShape, level.ArcShape, drawingArgs);
    }

    public void Render(
        IArcRenderingModel level,
        in DrawingsRendererArgs drawingArgs)
    {
        if (!level.IsVisible)
            return;

        // Text is drawn before the arc, so the arc paints over the label where they overlap.
        _textShapeRenderer.Render(level.TextShape, drawingArgs);
        _arcShapeRenderer.Render(level.ArcShape, drawingArgs);
    }

    void IFibonacciArcLevelRenderer.FillBetweenLevels(
        IArcRenderingModel? previousLevel,
        IArcRenderingModel level,
        in DrawingsRendererArgs drawingArgs) =>
        FillBetweenLevels(previousLevel, level, drawingArgs);

    void IFibonacciArcLevelRenderer.Render(
        IArcRenderingModel level,
        in DrawingsRendererArgs drawingArgs) =>
        Render(level, drawingArgs);
}
