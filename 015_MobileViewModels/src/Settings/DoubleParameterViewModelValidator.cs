/*
 * Checks that a double parameter's Value lies within its optional MinValue and MaxValue. It
 * returns null when the value is in range and a localized range message when it is not. A missing
 * bound counts as unlimited and appears in the message as double.MinValue or double.MaxValue.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Validation;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Settings
{
    [Export]
    public class DoubleParameterViewModelValidator : MobileValidatorBase<INumberParameterViewModel<double>>
    {
        public DoubleParameterViewModelValidator() { AddRule(nameof(INumberParameterViewModel<double>.Value), ValidateValue); }

        private string ValidateValue(INumberParameterViewModel<double> viewModel)
        {
            // A NaN Value fails whichever bound is set, because every comparison with NaN is
            // false; with neither bound set it passes.
            return (viewModel.MaxValue == null || viewModel.Value <= viewModel.MaxValue)
                   && (viewModel.MinValue == null || viewModel.Value >= viewModel.MinValue)
                ? null
                : string.Format(MobileStrings.EnterValueBetween_0_And_1, viewModel.MinValue ?? double.MinValue,
                                viewModel.MaxValue ?? double.MaxValue);
        }
    }
}
