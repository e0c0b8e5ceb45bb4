/*
 * Lists favourite chart frame periods with a selectable item and a browse footer. It has an
 * analytic id and a title, and raises CloseRequested when it is done.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFramePeriodSheetViewModel : IViewModel
{
    UIThreadCollection<IFavoriteChartFramePeriodViewModel> Items { get; }
    IFavoriteChartFramePeriodViewModel SelectedItem { get; set; }
    IChartFramePeriodFooterViewModel BrowsePeriodsItem { get; }

    string AnalyticScreenId { get; }
    string Title { get; }

    event Action CloseRequested;
}
