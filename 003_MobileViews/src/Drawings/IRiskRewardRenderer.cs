/*
 * Contract for drawing a risk/reward drawing; implemented by RiskRewardRenderer.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

namespace Mobile.Views.Drawings;

public interface IRiskRewardRenderer
{
    void Render(IRiskRewardRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs);
}
