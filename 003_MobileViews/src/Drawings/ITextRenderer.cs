/*
 * Contract for drawing one text rendering model with the given drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

namespace Mobile.Views.Drawings;

public interface ITextRenderer
{
    void Render(ITextRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
