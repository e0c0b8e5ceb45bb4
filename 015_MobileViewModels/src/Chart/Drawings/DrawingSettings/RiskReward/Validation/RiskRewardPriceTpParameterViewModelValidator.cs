/*
 * Checks that a risk/reward take-profit price lies at least one step beyond the entry price, on
 * the profitable side of the order direction. Unlike the stop-loss check, neither value is rounded
 * first. A missing entry price counts as 0.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.Validation;

[Export(InstanceKind.Instance)]
public sealed class RiskRewardPriceTpParameterViewModelValidator : MobileValidatorBase<IValueStepSizeParameterViewModel>
{
    private readonly IMainThreadRiskRewardDrawing _drawing;

    public RiskRewardPriceTpParameterViewModelValidator(IMainThreadRiskRewardDrawing drawing)
    {
        _drawing = drawing;

        AddRule(nameof(IValueStepSizeParameterViewModel.Value), ValidateValue);
    }

    private string? ValidateValue(IValueStepSizeParameterViewModel viewModel)
    {
        var entryValue = _drawing.MiddleLeftPoint.Price.GetValueOrDefault().ToDecimal();

        var valueToValidate = viewModel.Value;

        // For a buy the value must be at or above entry plus one step. For example, with an entry
        // of 100 and a step of 0.5 it must be 100.5 or higher. For a sell it must be 99.5 or
        // lower.
        if (_drawing.OrderDirection == TradeSide.Buy ? valueToValidate >= entryValue + viewModel.StepSize : valueToValidate <= entryValue - viewModel.StepSize)
        {
            return null;
        }

        // Null means the value is valid; otherwise the message shows the step size as the required
        // distance.
        var messageFormat = _drawing.OrderDirection == TradeSide.Buy ? MobileStrings.LanmeTorShouldBeGreaterThanEntryPriceBy_0_ : MobileStrings.LanmeTorShouldBeLowerThanEntryPriceBy_0_;
        return string.Format(messageFormat, viewModel.StepSize);
    }
}
