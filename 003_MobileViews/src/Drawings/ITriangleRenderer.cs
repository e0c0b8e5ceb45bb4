/*
 * Contract for drawing one triangle rendering model with the given drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;
namespace Mobile.Views.Drawings;

public interface ITriangleRenderer
{
    void Render(ITriangleRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
