/*
 * A single selectable date-range row. It holds its DateRanges value, a title, the selected state
 * and a click command.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFrameDateRangeViewModel : IViewModel
{
    DateRanges DateRanges { get; }
    IMobileCommand ClickCommand { get; }
    string Title { get; }
    bool IsSelected { get; }
}
