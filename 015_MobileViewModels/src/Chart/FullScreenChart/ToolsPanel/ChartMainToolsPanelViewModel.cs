using Core.Container;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// The full-screen chart's tools panel for SelectedToolsPanel.Main; its interface asks for no members of its own.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartMainToolsPanelViewModel))]
public sealed class ChartMainToolsPanelViewModel : ViewModel, IChartMainToolsPanelViewModel
{
}
