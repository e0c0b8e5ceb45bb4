/*
 * Renders a sequence of drawing models with one argument set, passed by read-only reference.
 */
using Mobile.ViewModels.Chart.Drawings;

namespace Mobile.Views.Drawings;

public interface IDrawingRenderer
{
    void Render(IEnumerable<IRenderingModel> renderingModels, in DrawingsRendererArgs drawingsRendererArgs);
}
