using Core.Tools.System;

namespace Mobile.Domain.Drawings.RiskReward;

/// <summary>
/// Provides last edited Risk/Reward parameters
/// </summary>
public interface ILastEditedRiskRewardDrawingParametersProvider
{
    /// <summary>
    /// Gets Risk color
    /// </summary>
    /// <returns></returns>
    Argb GetRiskColor();


    /// <summary>
    /// Gets Risk line width
    /// </summary>
    /// <returns></returns>
    int GetRiskLineWidth();


    /// <summary>
    /// Gets Risk line dash
    /// </summary>
    /// <returns></returns>
    int GetRiskLineDash();
            
            
    /// <summary>
    /// Gets Risk opacity
    /// </summary>
    /// <returns></returns>
    int GetRiskOpacityPercent();


    /// <summary>
    /// Gets Reward color
    /// </summary>
    /// <returns></returns>
    Argb GetRewardColor();

            
    /// <summary>
    /// Gets Reward line width
    /// </summary>
    /// <returns></returns>
    int GetRewardLineWidth();

            
    /// <summary>
    /// Gets Reward line dash
    /// </summary>
    /// <returns></returns>
    int GetRewardLineDash();

            
    /// <summary>
    /// Gets Reward opacity
    /// </summary>
    /// <returns></returns>
    int GetRewardOpacityPercent();

    /// <summary>
    /// Argument order mirrors the getters above: risk colour, width, dash and opacity, then the
    /// same four for reward. Adjacent ints of the same type compile silently when swapped, so keep
    /// the order.
    /// </summary>
    void SaveParameters(Argb riskColor, int riskLineWidth, int riskLineDash, int riskOpacityPercent,
        Argb rewardColor, int rewardLineWidth, int rewardLineDash, int rewardOpacityPercent);
}
