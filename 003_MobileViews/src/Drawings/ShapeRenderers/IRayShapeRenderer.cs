/*
 * Contract for drawing a ray shape; implemented by RayShapeRenderer and used for pitchfork levels.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IRayShapeRenderer
{
    void Render(IRayShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked);
}
