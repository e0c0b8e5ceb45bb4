/*
 * Contract for drawing one beam model with the shared drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

namespace Mobile.Views.Drawings;

public interface IBeamRenderer
{
    void Render(IBeamRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
