using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// Moves the handles of a risk/reward rendering model (A top line, A1 entry line, B bottom line,
/// C1 right end of the entry line) and the zones that depend on them.
/// </summary>
public interface ISetPixelCoordinatesForRiskRewardService
{
    void SetPixelCoordinates(IRiskRewardRenderingModel renderingModel, PixelCoordinates aPixelCoordinates,
        PixelCoordinates a1PixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates c1PixelCoordinates);
}
