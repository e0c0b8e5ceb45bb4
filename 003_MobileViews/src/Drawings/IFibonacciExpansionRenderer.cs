/*
 * Contract for drawing one Fibonacci expansion rendering model with the given drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;
namespace Mobile.Views.Drawings;

public interface IFibonacciExpansionRenderer
{
    void Render(IFibonacciExpansionRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
