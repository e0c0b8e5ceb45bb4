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
    RiskRewardSellStopLimit,

    /// <summary>
    /// Other names of the members above, as the risk/reward calculation spells them: Invalid is no
    /// icon, RatioIcon the pin that marks the value the calculation mode keeps fixed.
    /// </summary>
    Invalid = None,
    RatioIcon = Pin,
    BuyMarketIcon = RiskRewardBuyMarket,
    SellMarketIcon = RiskRewardSellMarket,
    BuyStopIcon = RiskRewardBuyStop,
    SellStopIcon = RiskRewardSellStop,
    BuyLimitIcon = RiskRewardBuyLimit,
    SellLimitIcon = RiskRewardSellLimit,
    BuyStopLimitIcon = RiskRewardBuyStopLimit,
    SellStopLimitIcon = RiskRewardSellStopLimit
}
