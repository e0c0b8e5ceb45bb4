/*
 * Draws single Fibonacci arc levels, and fills the band between a previous level and the given
 * level.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

namespace Mobile.Views.Drawings;

public interface IFibonacciArcLevelRenderer
{
    void FillBetweenLevels(IArcRenderingModel previousLevel, IArcRenderingModel level, in DrawingsRendererArgs drawingArgs);

    void Render(IArcRenderingModel level, in DrawingsRendererArgs drawingArgs);
}
