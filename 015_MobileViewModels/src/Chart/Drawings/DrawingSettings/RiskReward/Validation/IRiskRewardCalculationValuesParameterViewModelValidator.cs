using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.Validation;

/// <summary>
/// Validates the profit value row of a risk/reward drawing.
/// </summary>
public interface IRiskRewardCalculationValuesParameterViewModelValidator : IAbstractValidator
{
}
