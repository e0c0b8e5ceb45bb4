
namespace Mobile.Views.Drawings;

public interface IFibonacciExpansionRenderer
{
    void Render(IFibonacciExpansionRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
    void Render(IFibonacciExpansionRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
