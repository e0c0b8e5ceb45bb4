using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// Tools panel of the full-screen chart shown for SelectedToolsPanel.Crosshair.
/// </summary>
public interface IChartCrosshairToolsPanelViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
