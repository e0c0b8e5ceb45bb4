
namespace Mobile.Views.Drawings;

public interface IFibonacciRetracementRenderer
{
    void Render(IFibonacciRetracementRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
    void Render(IFibonacciRetracementRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
