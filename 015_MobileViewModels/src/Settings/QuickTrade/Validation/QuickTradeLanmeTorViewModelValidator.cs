/*
 * Validates the pips value of a LanmeTor protection view model by delegating to the injected pips
 * range validator; a disabled protection always passes, and any non-empty message from the range
 * validator becomes the error.
 */
using System.Linq.Expressions;
using Core.Container;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Settings.QuickTrade.Validation
{
	[Export(typeof(IQuickTradeLanmeTorViewModelValidator))]
	public class QuickTradeLanmeTorViewModelValidator : MobileValidatorBase<IProtectionViewModel>, IQuickTradeLanmeTorViewModelValidator
	{
		private readonly IQuickTradeLanmeTorPipsRangeValidator _pipRangeValidator;

		public QuickTradeLanmeTorViewModelValidator(IQuickTradeLanmeTorPipsRangeValidator pipRangeValidator)
		{
			_pipRangeValidator = pipRangeValidator;

			AddRule(nameof(IProtectionViewModel.PipsValue), ValidatePips);
		}

		private string ValidatePips(IProtectionViewModel viewModel)
		{
			if (!viewModel.IsEnabled)
			{
				return null;
			}

			var error = _pipRangeValidator.GetErrorFor(viewModel);
			if (!string.IsNullOrEmpty(error))
			{
				return error;
			}

			// Null and empty messages both map to null, meaning valid.
			return null;
		}
	}
}
