using Core.Binding.Core;

namespace Mobile.Droid.ViewModels.Chart
{
	/// <summary>
	/// One favourite period in the dialog: its title, whether it is the chart's current period, and
	/// the command that switches the chart to it.
	/// </summary>
	public interface IShowFavoriteChartFramePeriodsDialogFragmentItemViewModel
	{
		string Title { get; }

		bool IsSelected { get; }

		IMobileCommand ClickCommand { get; }
	}
}
