using System.Collections.Generic;
using Core.Binding.Core;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.Droid.ViewModels.Chart
{
	/// <summary>
	/// The dialog of the user's favourite chart periods: one row per period, a way to the full period
	/// selector, and closing when touched outside.
	/// </summary>
	public interface IShowFavoriteChartFramePeriodsDialogFragmentViewModel : IDialogViewModel
	{
		IReadOnlyList<IShowFavoriteChartFramePeriodsDialogFragmentItemViewModel> Items { get; }

		IMobileCommand NavigateToTabbedPeriodSelector { get; }

		IMobileCommand CloseCommand { get; }
	}
}
