/*
 * Order types a risk/reward drawing can model, numbered 0 to 3.
 */
namespace Mobile.Domain.Drawings.RiskReward;

public enum RiskRewardOrderType
{
    Limit = 0,
    Stop = 1,
    StopLimit = 2,
    Market = 3
}
