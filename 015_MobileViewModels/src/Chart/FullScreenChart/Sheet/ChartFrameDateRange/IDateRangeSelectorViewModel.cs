/*
 * A selectable list of date-range rows. SelectedItem is settable, so the view can change the
 * selection directly.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IDateRangeSelectorViewModel : IViewModel
{
    UIThreadCollection<IChartFrameDateRangeViewModel> Items { get; }
    IChartFrameDateRangeViewModel SelectedItem { get; set; }
}
