/*
 * Renders a Fibonacci expansion drawing built on a three-point frame A, B, C. After a visibility
 * check it fills the bands between neighbouring levels and draws the frame polyline through the
 * three dot positions. It then draws the three dots, and finally every level line with its label.
 * The fill goes first so lines and dots are painted over it. Whole-drawing selection and lock
 * state are read once and passed to the frame and dot renderers.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

[Export(typeof(IFibonacciExpansionRenderer))]
public sealed class FibonacciExpansionRenderer : IFibonacciExpansionRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly IFibonacciLevelRenderer _levelRenderer;

    private readonly IThreePointsPolylineFrameRenderer _threePointsPolylineFrameRenderer;

    public FibonacciExpansionRenderer(
        IDotShapeRenderer dotShapeRenderer,
        IFibonacciLevelRenderer levelRenderer,
        IThreePointsPolylineFrameRenderer threePointsPolylineFrameRenderer)
    {
        _dotShapeRenderer = dotShapeRenderer;
        _levelRenderer = levelRenderer;
        _threePointsPolylineFrameRenderer = threePointsPolylineFrameRenderer;
    }

    public void Render(IFibonacciExpansionRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        // Returns before any fill or shape when RenderingBounds are off the visible canvas.
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds)) return;

        FillBetweenLevelsIfNeeded(renderingModel, drawingArgs);

        var isEntireModelSelected = renderingModel.IsEntireModelSelected();
        var isLocked = renderingModel.IsLocked;

        // The polyline is built from the pixel coordinates of the three dots, so frame and dots
        // line up. It uses the frame's own IsSelected rather than the whole-model flag.
        _threePointsPolylineFrameRenderer.Render(
            renderingModel.FrameShape.LineParameters,
            renderingModel.FrameShape.ADotShape.PixelCoordinates,
            renderingModel.FrameShape.BDotShape.PixelCoordinates,
            renderingModel.FrameShape.CDotShape.PixelCoordinates,
            drawingArgs,
            renderingModel.FrameShape.IsSelected,
            isLocked);

        // Each dot gets the whole-model selection plus its own IsSelected flag; B and C below
        // follow the same pattern.
        _dotShapeRenderer.Render(
            renderingModel.FrameShape.ADotShape,
            drawingArgs,
            isEntireModelSelected,
            renderingModel.FrameShape.ADotShape.IsSelected,
            isLocked);

        _dotShapeRenderer.Render(
            renderingModel.FrameShape.BDotShape,
            drawingArgs,
            isEntireModelSelected,
            renderingModel.FrameShape.BDotShape.IsSelected,
            isLocked);

        _dotShapeRenderer.Render(
            renderingModel.FrameShape.CDotShape,
            drawingArgs,
            isEntireModelSelected,
            renderingModel.FrameShape.CDotShape.IsSelected,
            isLocked);

        // Level lines are drawn last, over the frame and dots.
        foreach (var level in renderingModel.Levels) _levelRenderer.Render(level, drawingArgs);
    }

    private void FillBetweenLevelsIfNeeded(IFibonacciExpansionRenderingModel renderingModel,
        in DrawingsRendererArgs drawingArgs)
    {
        var opacityPercent = renderingModel.OpacityPercent;

        // There is no fill when opacity is zero or negative, or when fewer than two levels exist,
        // since a band needs a pair.
        if (opacityPercent <= 0 || renderingModel.Levels.Length <= 1) return;

        // Pairs neighbouring levels by index: four levels give the pairs (0,1), (1,2) and (2,3),
        // which is three fills.
        for (var i = 0; i < renderingModel.Levels.Length - 1; i++)
        {
            var level1 = renderingModel.Levels[i];
            var level2 = renderingModel.Levels[i + 1];

            _levelRenderer.FillBetweenLevels(level1, level2, opacityPercent, drawingArgs);
        }
    }

    void IFibonacciExpansionRenderer.Render(
        IFibonacciExpansionRenderingModel renderingModel,
        in DrawingsRendererArgs drawingArgs) =>
        Render(renderingModel, drawingArgs);
}
