/*
 * A date-range list for the chart frame that adds a title and a calendar command. It raises
 * CloseRequested to ask its host to close.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFrameDateRangeSheetViewModel : IDateRangeSelectorViewModel, IViewModel
{
    event Action CloseRequested;

    IMobileCommand GoToCalendarCommand { get; }
    string Title { get; }
}
