using Core.Container;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// The full-screen chart's tools panel for SelectedToolsPanel.Position; its interface asks for no members of its own.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartPositionToolsPanelViewModel))]
public sealed class ChartPositionToolsPanelViewModel : ViewModel, IChartPositionToolsPanelViewModel
{
}
