/*
 * Contract for drawing one bubble shape with the shared drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings;

public interface IBubbleShapeRenderer
{
    void Render(IBubbleShape shape, in DrawingsRendererArgs drawingArgs);
}
