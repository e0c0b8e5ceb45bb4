/*
 * Contract for drawing one arrow shape with the given drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IArrowRender
{
    void Render(IArrowShape shape, in DrawingsRendererArgs drawingArgs);
}
