/*
 * Contract for drawing one ellipse model with the shared drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

namespace Mobile.Views.Drawings;

public interface IEllipseRenderer
{
    void Render(IEllipseRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
