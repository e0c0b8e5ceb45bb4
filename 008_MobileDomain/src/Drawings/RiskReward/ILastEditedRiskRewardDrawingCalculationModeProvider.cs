/*
 * Keeps the last saved risk/reward calculation mode: SaveParameters takes a mode, and
 * GetCalculationMode reads one back.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings.RiskReward;

public interface ILastEditedRiskRewardDrawingCalculationModeProvider
{
    RiskRewardCalculationMode GetCalculationMode();
    void SaveParameters(RiskRewardCalculationMode calculationMode);
}
