/*
 * Contract for drawing a single Fibonacci level and for shading the band between two levels at a
 * given opacity.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

namespace Mobile.Views.Drawings;

public interface IFibonacciLevelRenderer
{
    void Render(ILevelRenderingModel level, in DrawingsRendererArgs drawingArgs);
    void FillBetweenLevels(ILevelRenderingModel level1, ILevelRenderingModel level2, int opacityPercent, in DrawingsRendererArgs drawingArgs);
}
