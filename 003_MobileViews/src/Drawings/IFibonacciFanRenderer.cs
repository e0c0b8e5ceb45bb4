
namespace Mobile.Views.Drawings;

public interface IFibonacciFanRenderer
{
    void Render(IFibonacciFanRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
    void Render(IFibonacciFanRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
