
namespace Mobile.Views.Drawings;

public interface IVerticalLineRenderer
{
    void Render(IVerticalLineRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
