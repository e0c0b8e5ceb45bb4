/*
 * Contract for drawing a rectangle drawing; implemented by RectangleRenderer.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

namespace Mobile.Views.Drawings;

public interface IRectangleRenderer
{
    void Render(IRectangleRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
