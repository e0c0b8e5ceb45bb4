/*
 * The main tools panel binds to this contract: two display strings kept current through
 * PropertyChanged, and six commands, one per button.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// Tools panel of the full-screen chart shown for SelectedToolsPanel.Main.
/// </summary>
public interface IChartMainToolsPanelViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string SymbolName { get; }
    string ChartFramePeriodName { get; }
    IMobileCommand ShowSymbolSelectorCommand { get; }
    IMobileCommand ShowChartFramesCommand { get; }
    IMobileCommand ShowPlotTypeCommand { get; }
    IMobileCommand ShowIndicatorsCommand { get; }
    IMobileCommand ShowDrawingsCommand { get; }
    IMobileCommand ShowOptionsCommand { get; }
}
