/*
 * Marker interface binding the risk/reward interaction strategy.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

public interface IRiskRewardInteractionStrategy : IRenderingModelInteractionStrategy
{
}
