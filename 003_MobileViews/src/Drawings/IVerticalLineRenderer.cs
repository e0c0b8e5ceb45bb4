/*
 * Contract for drawing one vertical line rendering model with the given drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;
namespace Mobile.Views.Drawings;

public interface IVerticalLineRenderer
{
    void Render(IVerticalLineRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
