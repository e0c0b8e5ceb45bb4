/*
 * Contract for drawing an ellipse frame shape, given its selection and lock state.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IEllipseFrameRenderer
{
    void Render(IEllipseFrameShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked);
}
