/*
 * Order settings a risk/reward drawing carries: trade side, order type, calculation mode, profit
 * type, size and profit value, each readable and settable.
 */
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Drawings.RiskReward;

public interface IRiskRewardOrderSettings
{
    TradeSide OrderDirection { get; set; }
    RiskRewardOrderType OrderType { get; set; }
    RiskRewardCalculationMode CalculationMode { get; set; }
    RiskRewardProfitType ProfitType { get; set; }
    decimal Size { get; set; }
    decimal ProfitValue { get; set; }
}
