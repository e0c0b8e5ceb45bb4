/*
 * Validates the quick-trade stop loss by registering one rule for PipsValue that defers to an
 * injected pips range validator. The rule applies only while the stop loss is enabled.
 */
using Core.Container;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Settings.QuickTrade.Validation
{
	[Export(typeof(IQuickTradeStopLossViewModelValidator))]
	public class QuickTradeStopLossViewModelValidator : MobileValidatorBase<IProtectionViewModel>, IQuickTradeStopLossViewModelValidator
	{
		private readonly IQuickTradeStopLossPipsRangeValidator _pipRangeValidator;

		public QuickTradeStopLossViewModelValidator(IQuickTradeStopLossPipsRangeValidator pipRangeValidator)
		{
			_pipRangeValidator = pipRangeValidator;

			// Only PipsValue gets a rule here; the enabled flag, the trailing flag and the trigger
			// method are not checked by this validator.
			AddRule(nameof(IProtectionViewModel.PipsValue), ValidatePips);
		}

		/// <summary>
		/// A disabled stop loss is not range-checked; an empty result of the range validator means
		/// no error.
		/// </summary>
		private string ValidatePips(IProtectionViewModel viewModel)
		{
			if (!viewModel.IsEnabled)
			{
				return null;
			}

			var error = _pipRangeValidator.GetErrorFor(viewModel);
			// Example: a range result of "" returns null, and a non-empty message is passed
			// through unchanged.
			return string.IsNullOrEmpty(error) ? null : error;
		}
	}
}
