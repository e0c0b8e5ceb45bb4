/*
 * Observable, disposable view model that exposes a chart frame period.
 */
using Mobile.Domain.ChartFrames;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Settings;

public interface IChartFramePeriodViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    ChartFramePeriod ChartFramePeriod { get; }
}
