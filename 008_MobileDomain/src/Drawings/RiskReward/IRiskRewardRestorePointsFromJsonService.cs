/*
 * Rebuilds a risk/reward drawing's points from its distance values.
 */
namespace Mobile.Domain.Drawings.RiskReward;

public interface IRiskRewardRestorePointsFromJsonService
{
    void RestorePointsFromDistance(IMainThreadRiskRewardDrawing drawing);
}
