using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// Tools panel of the full-screen chart shown for SelectedToolsPanel.Main.
/// </summary>
public interface IChartMainToolsPanelViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
