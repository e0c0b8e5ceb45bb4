/*
 * Contract for drawing a pitchfork frame; implemented by PitchforkFrameRenderer and called by
 * PitchforkRenderer.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IPitchforkFrameRenderer
{
    void Render(IPitchforkFrameShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked);
}
