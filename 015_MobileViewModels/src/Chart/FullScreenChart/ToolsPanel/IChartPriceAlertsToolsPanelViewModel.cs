using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Commands.Async;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

public interface IChartPriceAlertsToolsPanelViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IAsyncMobileCommand RemoveCommand { get; }
    IMobileCommand ShareCommand { get; }
}
