/*
 * Contract for drawing a rectangle frame; used by RectangleRenderer and for both
 * RiskRewardRenderer zones.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IRectangleFrameRenderer
{
    void Render(IRectangleFrameShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked);
}
