/*
 * Contract for drawing a triangle frame shape, given its selection and lock state.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface ITriangleFrameRenderer
{
    void Render(ITriangleFrameShape triangleFrameShape, in DrawingsRendererArgs drawingsRendererArgs, bool isSelected, bool isLocked);
}
