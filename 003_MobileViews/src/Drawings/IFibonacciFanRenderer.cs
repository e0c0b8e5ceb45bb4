/*
 * Contract for drawing one Fibonacci fan rendering model with the given drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;
namespace Mobile.Views.Drawings;

public interface IFibonacciFanRenderer
{
    void Render(IFibonacciFanRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
