/*
 * Contract for drawing a whole Fibonacci arc model with the shared drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

namespace Mobile.Views.Drawings;

public interface IFibonacciArcRenderer
{
    void Render(IFibonacciArcRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
