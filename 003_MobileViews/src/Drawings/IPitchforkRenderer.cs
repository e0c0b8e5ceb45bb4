/*
 * Contract for drawing a pitchfork drawing; implemented by PitchforkRenderer.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;

namespace Mobile.Views.Drawings;

public interface IPitchforkRenderer
{
    void Render(IPitchforkRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
