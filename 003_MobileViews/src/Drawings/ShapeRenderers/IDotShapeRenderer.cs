/*
 * Contract for drawing a handle dot, with separate selected, active and locked flags.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IDotShapeRenderer
{
    void Render(IDotShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isActive, bool isLocked);
}
