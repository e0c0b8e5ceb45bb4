/*
 * Checks that an integer parameter's Value lies within its optional MinValue and MaxValue, where a
 * missing bound becomes int.MinValue or int.MaxValue, so only a bound that is set can fail.
 * Example: with Min 1, Max 10 and Value 12, it returns the range message filled with 1 and 10.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Validation;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Settings
{
    [Export(Core.Container.InstanceKind.OnInstanceClaim, typeof (IntegerParameterViewModelValidator))]
    public class IntegerParameterViewModelValidator : MobileValidatorBase<INumberParameterViewModel<int>>
    {
        public IntegerParameterViewModelValidator() { AddRule(nameof(INumberParameterViewModel<int>.Value), ValidateValue); }

        private string ValidateValue(INumberParameterViewModel<int> viewmodel)
        {
            return viewmodel.Value <= (viewmodel.MaxValue ?? int.MaxValue) && viewmodel.Value >= (viewmodel.MinValue ?? int.MinValue)
                ? null
                : string.Format(MobileStrings.EnterValueBetween_0_And_1, viewmodel.MinValue ?? int.MinValue,
                                viewmodel.MaxValue ?? int.MaxValue);
        }
    }
}
