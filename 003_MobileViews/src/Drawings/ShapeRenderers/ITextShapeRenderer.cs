/*
 * Contract for drawing one text shape with the given drawing arguments.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface ITextShapeRenderer
{
    void Render(ITextShape shape, in DrawingsRendererArgs drawingArgs);
}
