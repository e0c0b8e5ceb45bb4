using System;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

/// <summary>
/// An item of the chart period sheet: a favourite period or the footer that opens the period
/// selector.
/// </summary>
public interface IChartFramePeriodViewModelBase : IViewModel, IDisposable
{
}
