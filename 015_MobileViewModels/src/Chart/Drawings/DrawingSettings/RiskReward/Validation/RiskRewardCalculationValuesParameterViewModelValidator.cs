/*
 * Checks the profit value of a risk/reward drawing: it must be positive in every mode, and at most
 * 100 unless the profit type is cash.
 */
using Core.Container;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.Validation;

/// <summary>
/// The profit value must be above zero; as a percentage of equity or balance it may be at most 100.
/// </summary>
[Export(InstanceKind.Instance, typeof(IRiskRewardCalculationValuesParameterViewModelValidator))]
public sealed class RiskRewardCalculationValuesParameterViewModelValidator :
    MobileValidatorBase<RiskRewardCalculationValuesParameterViewModel>,
    IRiskRewardCalculationValuesParameterViewModelValidator
{
    public RiskRewardCalculationValuesParameterViewModelValidator()
    {
        // The rule is keyed to the Value property, so its error is reported on that field.
        AddRule(nameof(RiskRewardCalculationValuesParameterViewModel.Value), ValidateValue);
    }

    private string ValidateValue(RiskRewardCalculationValuesParameterViewModel viewModel)
    {
        if (viewModel.Value <= 0)
        {
            return MobileStrings.TheValueShouldBeGreaterThanZero;
        }

        // Only cash amounts may exceed 100. For example, 150 is an error as a percentage but
        // passes as cash, while 0 or -5 fails in either mode.
        return viewModel.ProfitType != RiskRewardProfitType.Cash && viewModel.Value > 100
            ? string.Format(MobileStrings.EnterValueBetween_0_And_1, 0, 100)
            : NoError;
    }
}
