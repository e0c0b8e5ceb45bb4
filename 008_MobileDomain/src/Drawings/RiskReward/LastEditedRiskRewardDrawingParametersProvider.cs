/*
 * Each getter reads one field of the injected memento and converts stored colours to Argb.
 * SaveParameters writes all eight fields back together. The instance holds no state of its own, so
 * any instance given the same memento sees the same values.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Drawings.RiskReward;

/// <summary>
/// Reads and saves the risk/reward style kept in RiskRewardDrawingDefaultsMemento; until the user
/// edits a risk/reward drawing, the memento's defaults are returned.
/// </summary>
[Export(typeof(ILastEditedRiskRewardDrawingParametersProvider), InstanceKind.Transient)]
public sealed class LastEditedRiskRewardDrawingParametersProvider(RiskRewardDrawingDefaultsMemento memento)
    : ILastEditedRiskRewardDrawingParametersProvider
{
    /// <summary>
    /// Colours are stored in memento form; ToArgb here and ToColorMemento in SaveParameters convert
    /// in each direction.
    /// </summary>
    public Argb GetRiskColor() => memento.RiskColor.ToArgb();

    public int GetRiskLineWidth() => memento.RiskLineWidth;

    public int GetRiskLineDash() => memento.RiskLineDash;

    public int GetRiskOpacityPercent() => memento.RiskOpacityPercent;

    public Argb GetRewardColor() => memento.RewardColor.ToArgb();

    public int GetRewardLineWidth() => memento.RewardLineWidth;

    public int GetRewardLineDash() => memento.RewardLineDash;

    public int GetRewardOpacityPercent() => memento.RewardOpacityPercent;

    /// <summary>
    /// All eight values are overwritten at once; nothing here saves only the risk side or only the
    /// reward side.
    /// </summary>
    public void SaveParameters(Argb riskColor, int riskLineWidth, int riskLineDash, int riskOpacityPercent,
        Argb rewardColor, int rewardLineWidth, int rewardLineDash, int rewardOpacityPercent)
    {
        memento.RiskColor = riskColor.ToColorMemento();
        memento.RiskLineWidth = riskLineWidth;
        memento.RiskLineDash = riskLineDash;
        memento.RiskOpacityPercent = riskOpacityPercent;
        memento.RewardColor = rewardColor.ToColorMemento();
        memento.RewardLineWidth = rewardLineWidth;
        memento.RewardLineDash = rewardLineDash;
        memento.RewardOpacityPercent = rewardOpacityPercent;
    }
}
