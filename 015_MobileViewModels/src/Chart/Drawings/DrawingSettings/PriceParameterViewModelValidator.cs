/*
 * Checks a price parameter's Value against its own MinValue and MaxValue, inclusive at both ends.
 * A null result means valid; otherwise a localized message names the allowed range.
 */
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Validation;
using Core.Container;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    [Export]
    public class PriceParameterViewModelValidator : MobileValidatorBase<PriceParameterViewModel>
    {
        public PriceParameterViewModelValidator()
        {
            AddRule(nameof(PriceParameterViewModel.Value), ValidateValue);
        }

        /// <summary>
        /// With bounds 0 and 99,999,999, a value of 0 passes and -1 returns the range message.
        /// </summary>
        private string ValidateValue(PriceParameterViewModel viewModel) =>
            viewModel.Value >= viewModel.MinValue && viewModel.Value <= viewModel.MaxValue
                ? null
                : string.Format(MobileStrings.EnterValueBetween_0_And_1, viewModel.MinValue, viewModel.MaxValue);
    }
}
