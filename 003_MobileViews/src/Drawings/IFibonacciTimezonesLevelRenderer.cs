/*
 * Contract used by FibonacciTimezonesRenderer to draw each time-zone level and to shade the band
 * between two neighbouring visible levels.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;
namespace Mobile.Views.Drawings;

public interface IFibonacciTimezonesLevelRenderer
{
    void Render(IFibonacciTimezonesLevelRenderingModel level, in DrawingsRendererArgs drawingArgs);
    void FillBetweenLevels(IFibonacciTimezonesLevelRenderingModel level1, IFibonacciTimezonesLevelRenderingModel level2, int opacityPercent, in DrawingsRendererArgs drawingArgs);
}
