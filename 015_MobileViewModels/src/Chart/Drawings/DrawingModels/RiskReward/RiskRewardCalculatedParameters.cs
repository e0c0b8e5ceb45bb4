/*
 * Immutable result bundle: every value is set once in the constructor and exposed read-only. A new
 * calculation therefore means a new instance, not edits to an old one.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// Result of RiskRewardCalculationParametersService.GetCalculatedParameters: the bubble sections to
/// show and the risk and reward in pips and the volume, as magnitudes.
/// </summary>
public sealed class RiskRewardCalculatedParameters
{
    /// <summary>
    /// The ten BubbleSection arguments are positional and share one type. Swapping two of them,
    /// such as reward pips and risk pips, still compiles and silently shows the wrong text. Keep
    /// call sites in this order: ratio, size, then reward and risk, each as percentage, pips,
    /// title, value.
    /// </summary>
    public RiskRewardCalculatedParameters(BubbleSection ratioSection,
                                          BubbleSection sizeSection,
                                          BubbleSection rewardPercentageSection,
                                          BubbleSection rewardPipsSection,
                                          BubbleSection rewardTitleSection,
                                          BubbleSection rewardValueSection,
                                          BubbleSection riskPercentageSection,
                                          BubbleSection riskPipsSection,
                                          BubbleSection riskTitleSection,
                                          BubbleSection riskValueSection,
                                          decimal riskPips,
                                          decimal rewardPips,
                                          decimal volume)
    {
        RatioSection = ratioSection;
        SizeSection = sizeSection;
        RewardPercentageSection = rewardPercentageSection;
        RewardPipsSection = rewardPipsSection;
        RewardTitleSection = rewardTitleSection;
        RewardValueSection = rewardValueSection;
        RiskPercentageSection = riskPercentageSection;
        RiskPipsSection = riskPipsSection;
        RiskTitleSection = riskTitleSection;
        RiskValueSection = riskValueSection;
        RiskPips = riskPips;
        RewardPips = rewardPips;
        Volume = volume;
    }

    /// <summary>
    /// Ratio and size belong to neither side; the other eight sections come in matching reward and
    /// risk pairs.
    /// </summary>
    public BubbleSection RatioSection { get; }
    public BubbleSection SizeSection { get; }
    public BubbleSection RewardPercentageSection { get; }
    public BubbleSection RewardPipsSection { get; }
    public BubbleSection RewardTitleSection { get; }
    public BubbleSection RewardValueSection { get; }
    public BubbleSection RiskPercentageSection { get; }
    public BubbleSection RiskPipsSection { get; }
    public BubbleSection RiskTitleSection { get; }
    public BubbleSection RiskValueSection { get; }
    /// <summary>
    /// Pips and volume are decimal, so they keep exact decimal values and avoid binary
    /// floating-point rounding.
    /// </summary>
    public decimal RiskPips { get; }
    public decimal RewardPips { get; }
    public decimal Volume { get; }
}
