/*
 * Marker interface binding the risk/reward placement strategy.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

public interface IRiskRewardPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
