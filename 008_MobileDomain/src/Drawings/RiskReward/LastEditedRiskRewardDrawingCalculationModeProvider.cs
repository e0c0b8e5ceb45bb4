using Core.Container;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings.RiskReward;

/// <summary>
/// Reads and saves the calculation mode kept in RiskRewardDrawingCalculationModeDefaultsMemento,
/// so a new risk/reward drawing starts in the mode last used. A stored number that is not a mode
/// reads as Risk.
/// </summary>
[Export(typeof(ILastEditedRiskRewardDrawingCalculationModeProvider), InstanceKind.Transient)]
public sealed class LastEditedRiskRewardDrawingCalculationModeProvider(RiskRewardDrawingCalculationModeDefaultsMemento memento)
    : ILastEditedRiskRewardDrawingCalculationModeProvider
{
    public RiskRewardCalculationMode GetCalculationMode() =>
        Enum.IsDefined(typeof(RiskRewardCalculationMode), memento.CalculationMode)
            ? (RiskRewardCalculationMode)memento.CalculationMode
            : RiskRewardCalculationMode.Risk;

    public void SaveParameters(RiskRewardCalculationMode calculationMode) =>
        memento.CalculationMode = (int)calculationMode;
}
