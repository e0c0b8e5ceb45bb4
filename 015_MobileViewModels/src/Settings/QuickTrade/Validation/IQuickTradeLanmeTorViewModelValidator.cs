/*
 * A validator contract for the quick-trade LanmeTor view model, adding no members of its own.
 */
using System.Linq.Expressions;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings.QuickTrade.Validation
{
	public interface IQuickTradeLanmeTorViewModelValidator : IAbstractValidator
	{
	}
}
