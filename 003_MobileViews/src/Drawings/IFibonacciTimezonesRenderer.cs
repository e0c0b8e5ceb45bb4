/*
 * Contract for drawing a whole Fibonacci time zones drawing; implemented by
 * FibonacciTimezonesRenderer.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

namespace Mobile.Views.Drawings;

public interface IFibonacciTimezonesRenderer
{
    void Render(IFibonacciTimezonesRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
