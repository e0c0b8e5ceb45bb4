/*
 * Contract for drawing arc shapes and for shading between an arc and the previous one, which may
 * be null.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IArcShapeRenderer
{
    void FillBetweenLevels(IArcShape? previousShape, IArcShape shape, in DrawingsRendererArgs drawingArgs);
    void Render(IArcShape shape, in DrawingsRendererArgs drawingArgs);
}
