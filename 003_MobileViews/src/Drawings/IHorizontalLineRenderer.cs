/*
 * Contract for drawing a horizontal line drawing; implemented by HorizontalLineRenderer.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;

namespace Mobile.Views.Drawings;

public interface IHorizontalLineRenderer
{
    void Render(IHorizontalLineRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
