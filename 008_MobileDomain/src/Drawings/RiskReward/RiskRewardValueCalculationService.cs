/*
 * Converts between a profit setting and a cash amount. Equity and Balance values are percentages
 * of that base and Cash is an absolute amount. GetEstimatedValue returns null for Cash so callers
 * use the raw value.
 */
using Core.Container;
using Mobile.Domain.Chart.JsonObjects;
using System;

namespace Mobile.Domain.Drawings.RiskReward
{
    [Export(InstanceKind.InstancePerDependency, typeof(IRiskRewardValueCalculationService))]
    public class RiskRewardValueCalculationService : IRiskRewardValueCalculationService
	{
        public decimal? GetEstimatedValue(decimal balance, decimal equity, RiskRewardProfitType type, decimal profitValue) => type switch
        {
            RiskRewardProfitType.Equity => (equity * profitValue) / 100,
            RiskRewardProfitType.Balance => (balance * profitValue) / 100,
            _ => null
        };

        /// <summary>
        /// The inverse of GetEstimatedValue, rounded to 2 decimals and null when the base is 0.
        /// Example: balance 2000 and amount 50 give 2.5.
        /// </summary>
        public decimal? GetProfitValue(decimal balance, decimal equity, RiskRewardProfitType type, decimal estimatedValue) => type switch
        {
            RiskRewardProfitType.Cash => estimatedValue,
            RiskRewardProfitType.Balance => balance == 0 ? null : Math.Round(estimatedValue * 100 / balance, 2),
            RiskRewardProfitType.Equity => equity == 0 ? null : Math.Round(100 * estimatedValue / equity, 2),
            _ => null
        };
    }
}
