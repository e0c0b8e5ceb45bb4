/*
 * Adds the underlying ChartFramePeriod to the shared period view-model contract.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.ChartFrames;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IViewModelWithChartFramePeriod : IChartFramePeriodViewModelBase, IViewModel
{
    ChartFramePeriod ChartFramePeriod { get; }
}
