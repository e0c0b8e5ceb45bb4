/*
 * Contract for drawing one Fibonacci retracement rendering model with the given drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;
namespace Mobile.Views.Drawings;

public interface IFibonacciRetracementRenderer
{
    void Render(IFibonacciRetracementRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
