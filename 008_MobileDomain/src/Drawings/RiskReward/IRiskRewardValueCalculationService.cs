/*
 * Converts between a profit value and an estimated value for a profit type, given balance and
 * equity; each direction may return null.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings.RiskReward;

public interface IRiskRewardValueCalculationService
{
    decimal? GetEstimatedValue(
        decimal balance, decimal equity, RiskRewardProfitType type, decimal profitValue);

    decimal? GetProfitValue(decimal balance, decimal equity, RiskRewardProfitType type,
        decimal estimatedValue);
}
