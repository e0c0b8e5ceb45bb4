/*
 * Checks that a risk/reward stop-loss price lies at least one step beyond the entry price, on the
 * losing side of the order direction. Both prices are first rounded to the parameter's digit
 * count. A missing entry price counts as 0.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.Validation;

[Export(InstanceKind.Instance)]
public sealed class RiskRewardPriceSlParameterViewModelValidator : MobileValidatorBase<IValueStepSizeParameterViewModel>
{
    private readonly IMainThreadRiskRewardDrawing _drawing;

    public RiskRewardPriceSlParameterViewModelValidator(IMainThreadRiskRewardDrawing drawing)
    {
        _drawing = drawing;

        AddRule(nameof(IValueStepSizeParameterViewModel.Value), ValidateValue);
    }

    private string? ValidateValue(IValueStepSizeParameterViewModel viewModel)
    {
        // Rounding both sides to MaxDigitsAfterDot keeps digits the user cannot enter out of the
        // comparison. For example, an entry of 1.23456 with 4 digits becomes 1.2346.
        var entryValue = Math.Round(_drawing.MiddleLeftPoint.Price.GetValueOrDefault(), viewModel.MaxDigitsAfterDot).ToDecimal();
        var valueToValidate = Math.Round(viewModel.Value, viewModel.MaxDigitsAfterDot);

        // For a buy the stop loss must be at or below entry minus one step. With the entry above
        // and a step of 0.0001, that means 1.2345 or lower. For a sell it must be at or above
        // entry plus one step.
        if (_drawing.OrderDirection == TradeSide.Buy ? valueToValidate <= entryValue - viewModel.StepSize : valueToValidate >= entryValue + viewModel.StepSize)
        {
            return null;
        }

        // The message names the required distance, which is the step size.
        var messageFormat = _drawing.OrderDirection == TradeSide.Buy ? MobileStrings.StopLossShouldBeLowerThanEntryPriceBy_0_ : MobileStrings.StopLossShouldBeGreaterThanEntryPriceBy_0_;
        return string.Format(messageFormat, viewModel.StepSize);
    }
}
