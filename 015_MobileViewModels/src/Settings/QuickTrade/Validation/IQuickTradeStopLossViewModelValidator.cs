/*
 * A validator contract for the quick-trade stop loss, adding nothing to IAbstractValidator.
 */
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings.QuickTrade.Validation
{
	public interface IQuickTradeStopLossViewModelValidator : IAbstractValidator
	{
	}
}
