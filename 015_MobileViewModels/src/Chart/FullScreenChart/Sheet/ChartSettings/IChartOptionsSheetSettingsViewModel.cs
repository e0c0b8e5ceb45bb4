/*
 * The chart-settings row on options page 2. It is a click command with an enabled flag, and it is
 * disposable.
 */
using Core.Binding.Core;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;

public interface IChartOptionsSheetSettingsViewModel : INotifyPropertyChanged, IDisposable
{
    IMobileCommand ClickCommand { get; }
    bool IsEnabled { get; }
}
