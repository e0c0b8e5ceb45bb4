/*
 * Contract for drawing one arrow-line model with the shared drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

namespace Mobile.Views.Drawings;

public interface IArrowLineRenderer
{
    void Render(IArrowLineRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
