/*
 * A favourite period row. It carries its ChartFramePeriod from IViewModelWithChartFramePeriod,
 * together with a title, the selected state and a click command.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public partial interface IFavoriteChartFramePeriodViewModel : IViewModelWithChartFramePeriod, IViewModel
{
    IMobileCommand ClickCommand { get; }
    string Title { get; }
    bool IsSelected { get; }
}
