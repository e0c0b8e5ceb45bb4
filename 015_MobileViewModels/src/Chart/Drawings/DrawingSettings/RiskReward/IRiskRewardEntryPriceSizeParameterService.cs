using Mobile.Domain.Drawings.RiskReward;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;

/// <summary>
/// Keeps the entry price and size parameter instances of risk/reward drawings. The calculation
/// settings sheet drops a drawing's instances before it rebuilds that drawing's parameters.
/// </summary>
public interface IRiskRewardEntryPriceSizeParameterService
{
    void RemoveEntryPriceInstance(IMainThreadRiskRewardDrawing drawing);

    void RemoveSizeInstance(IMainThreadRiskRewardDrawing drawing);
}
