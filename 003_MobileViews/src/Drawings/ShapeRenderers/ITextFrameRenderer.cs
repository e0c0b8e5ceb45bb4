/*
 * Contract for drawing a text frame shape, given its selection and lock state.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface ITextFrameRenderer
{
    void Render(ITextFrameShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked);
}
