using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.Base.MarketRange;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings.QuickTrade.Validation
{
	/// <summary>
	/// Keeps an enabled quick-trade market range within the view model's MinValue and MaxValue. It
	/// holds no state, so one instance serves every view model.
	/// </summary>
	public sealed class QuickTradeMarketRangeViewModelValidator : MobileValidatorBase<IMarketRangeViewModel>
	{
		public static readonly QuickTradeMarketRangeViewModelValidator Instance = new();

		private QuickTradeMarketRangeViewModelValidator()
		{
			AddRule(nameof(IMarketRangeViewModel.Value), ValidateValue);
		}

		private static string ValidateValue(IMarketRangeViewModel viewModel)
		{
			if (!viewModel.IsEnabled)
			{
				return NoError;
			}

			if (viewModel.Value > viewModel.MaxValue)
			{
				return string.Format(MobileStrings.TheMaximumValueIs_0, viewModel.MaxValue);
			}

			if (viewModel.Value < viewModel.MinValue)
			{
				return string.Format(MobileStrings.TheMinimumValueIs_0, viewModel.MinValue);
			}

			return NoError;
		}
	}
}
