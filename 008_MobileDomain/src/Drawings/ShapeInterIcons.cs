namespace Mobile.Domain.Drawings;

/// <summary>
/// None is 0, the default for IBubbleSection.Image.
/// </summary>
public enum ShapeInterIcons: int
{
    None,
    Pin,
    RiskRewardBuyMarket,
    RiskRewardSellMarket,
    RiskRewardBuyStop,
    RiskRewardSellStop,
    RiskRewardBuyLimit,
    RiskRewardSellLimit,
    RiskRewardBuyStopLimit,
    RiskRewardSellStopLimit
}
